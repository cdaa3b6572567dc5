/*
 * Stores pipelines, the detection settings of each pipeline, and weld joints, each looked up by
 * its id and written with its own SubmitChanges. The code-exists checks scope a code to a work
 * area or a pipeline and leave out the row being edited. Updates of whole rows copy public
 * properties by reflection, so callers pass complete objects. Deleting a pipeline also deletes its
 * detection settings in the same submit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pipelines of the pipe welding process (Pipeline_Pipeline).
    /// </summary>
    public static class Pipeline_PipelineService
    {
        public static Model.Pipeline_Pipeline GetPipelineByPipelineId(string pipelineId)
        {
            return Funs.DB.Pipeline_Pipeline.FirstOrDefault(x => x.PipelineId == pipelineId);
        }

        public static Model.View_Pipeline_Pipeline GetViewPipelineByPipelineId(string pipelineId)
        {
            return Funs.DB.View_Pipeline_Pipeline.FirstOrDefault(x => x.PipelineId == pipelineId);
        }

        public static bool IsExistPipelineCode(string pipelineCode, string workAreaId, string pipelineId)
        {
            // The same code in the same work area is a clash; with pipelineId null every row
            // counts, and with an id that pipeline is left out, so an edit that keeps its code
            // passes.
            return Funs.DB.Pipeline_Pipeline.Any(x => x.PipelineCode == pipelineCode && x.WorkAreaId == workAreaId && (pipelineId == null || x.PipelineId != pipelineId));
        }

        public static void AddPipeline(Model.Pipeline_Pipeline pipeline)
        {
            Funs.DB.Pipeline_Pipeline.InsertOnSubmit(pipeline);
            Funs.DB.SubmitChanges();
        }

        public static void UpdatePipeline(Model.Pipeline_Pipeline pipeline)
        {
            var db = Funs.DB;
            var old = db.Pipeline_Pipeline.FirstOrDefault(x => x.PipelineId == pipeline.PipelineId);
            if (old != null)
            {
                foreach (var p in typeof(Model.Pipeline_Pipeline).GetProperties())
                {
                    // All properties but the key and ProjectId are copied, nulls included;
                    // ProjectId is set only when the new value is non-null, so a caller without a
                    // project keeps the stored one.
                    if (p.Name != "PipelineId" && p.Name != "ProjectId") p.SetValue(old, p.GetValue(pipeline));
                }
                if (pipeline.ProjectId != null) old.ProjectId = pipeline.ProjectId;
                db.SubmitChanges();
            }
        }

        public static void DeletePipeline(string pipelineId)
        {
            var db = Funs.DB;
            var old = db.Pipeline_Pipeline.FirstOrDefault(x => x.PipelineId == pipelineId);
            if (old != null)
            {
                // The pipeline's joints are not deleted here; only its detection settings go with
                // it.
                db.Pipeline_PipelineDetectionType.DeleteAllOnSubmit(db.Pipeline_PipelineDetectionType.Where(x => x.PipelineId == pipelineId));
                db.Pipeline_Pipeline.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// The detection types, rates and ranges of a pipeline (Pipeline_PipelineDetectionType).
    /// </summary>
    public static class Pipeline_PipelineDetectionTypeService
    {
        public static Model.Pipeline_PipelineDetectionType GetPipelineDetectionTypeByPipelineDetectionTypeId(string id)
        {
            return Funs.DB.Pipeline_PipelineDetectionType.FirstOrDefault(x => x.PipelineDetectionTypeId == id);
        }

        public static List<Model.Pipeline_PipelineDetectionType> GetPipelineDetectionTypeList(string pipelineId)
        {
            return Funs.DB.Pipeline_PipelineDetectionType.Where(x => x.PipelineId == pipelineId).ToList();
        }

        public static void AddPipelineDetectionType(Model.Pipeline_PipelineDetectionType item)
        {
            Funs.DB.Pipeline_PipelineDetectionType.InsertOnSubmit(item);
            Funs.DB.SubmitChanges();
        }

        public static void UpdatePipelineDetectionType(Model.Pipeline_PipelineDetectionType item)
        {
            var db = Funs.DB;
            var old = db.Pipeline_PipelineDetectionType.FirstOrDefault(x => x.PipelineDetectionTypeId == item.PipelineDetectionTypeId);
            if (old != null)
            {
                // The rule fields are copied but PipelineId is kept, so a setting cannot move to
                // another pipeline through this call.
                old.DetectionTypeId = item.DetectionTypeId;
                old.DetectionRateId = item.DetectionRateId;
                old.WeldTypeId = item.WeldTypeId;
                old.QualificationLevel = item.QualificationLevel;
                old.MinDia = item.MinDia;
                old.MaxDia = item.MaxDia;
                old.MinThickness = item.MinThickness;
                old.MaxThickness = item.MaxThickness;
                db.SubmitChanges();
            }
        }

        public static void DeletePipelineDetectionTypeById(string id)
        {
            var db = Funs.DB;
            var old = db.Pipeline_PipelineDetectionType.FirstOrDefault(x => x.PipelineDetectionTypeId == id);
            if (old != null)
            {
                db.Pipeline_PipelineDetectionType.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static void DeletePipelineDetectionTypeByPipelineId(string pipelineId)
        {
            var db = Funs.DB;
            // Removes every setting of the pipeline in one submit; a pipeline with none changes
            // nothing.
            db.Pipeline_PipelineDetectionType.DeleteAllOnSubmit(db.Pipeline_PipelineDetectionType.Where(x => x.PipelineId == pipelineId));
            db.SubmitChanges();
        }
    }

    /// <summary>
    /// Weld joints of the pipe welding process (Pipeline_WeldJoint).
    /// </summary>
    public static class Pipeline_WeldJointService
    {
        public static Model.Pipeline_WeldJoint GetWeldJointByWeldJointId(string weldJointId)
        {
            return Funs.DB.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == weldJointId);
        }

        public static Model.View_Pipeline_WeldJoint GetViewWeldJointById(string weldJointId)
        {
            return Funs.DB.View_Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == weldJointId);
        }

        public static List<Model.Pipeline_WeldJoint> GetWeldlinesByWeldingDailyId(string weldingDailyId)
        {
            // Lists the joints recorded on one welding daily report, in no set order.
            return Funs.DB.Pipeline_WeldJoint.Where(x => x.WeldingDailyId == weldingDailyId).ToList();
        }

        public static bool IsExistWeldJointCode(string weldJointCode, string pipelineId, string weldJointId)
        {
            // Joint codes are unique per pipeline, not per project; with weldJointId null every
            // joint of the pipeline counts, otherwise that joint is left out.
            return Funs.DB.Pipeline_WeldJoint.Any(x => x.WeldJointCode == weldJointCode && x.PipelineId == pipelineId && (weldJointId == null || x.WeldJointId != weldJointId));
        }

        /// <summary>Adds a joint with the values of joint (the edit pages leave its id to the service; the batch page passes
        /// one object for each number of its range).</summary>
        public static void AddWeldJoint(Model.Pipeline_WeldJoint joint)
        {
            // An empty or null id on joint gets a new one from SQLHelper.GetNewID; otherwise its
            // own id is kept.
            var newJoint = new Model.Pipeline_WeldJoint
            {
                WeldJointId = string.IsNullOrEmpty(joint.WeldJointId) ? SQLHelper.GetNewID(typeof(Model.Pipeline_WeldJoint)) : joint.WeldJointId
            };
            // Values are copied onto a new entity and only that entity is inserted, so joint
            // itself is not inserted here and the caller may reuse it for the next insert.
            EntityCopy.SetValues(joint, newJoint);
            Funs.DB.Pipeline_WeldJoint.InsertOnSubmit(newJoint);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateWeldJoint(Model.Pipeline_WeldJoint joint)
        {
            var db = Funs.DB;
            var old = db.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == joint.WeldJointId);
            if (old != null)
            {
                // When joint is the tracked row itself, its edits are only submitted; otherwise
                // every property but WeldJointId is copied, nulls included.
                if (!ReferenceEquals(old, joint))
                {
                    foreach (var p in typeof(Model.Pipeline_WeldJoint).GetProperties())
                    {
                        if (p.Name != "WeldJointId") p.SetValue(old, p.GetValue(joint));
                    }
                }
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldJointById(string weldJointId)
        {
            var db = Funs.DB;
            var old = db.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == weldJointId);
            if (old != null)
            {
                // Only the joint row is deleted; DeleteAllNDEInfoToWeldJoint removes its points,
                // trust items and results separately.
                db.Pipeline_WeldJoint.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when the welder is over a daily limit; no limit is kept for welders here, so none is over
        /// (as welding management's HJGL_PW_JointInfoService.GetWelderLimitDN).
        /// </summary>
        public static bool GetWelderLimitDN(string weldingDailyId, string welderId, DateTime weldingDate)
        {
            return false;
        }
    }
}
