/*
 * Keeps the testing chain of welded joints: joints go into point batches, chosen points go into
 * trusts, and trusts get test reports with results per trust item. InsertPointBatch files a welded
 * joint into an open batch for each detection type of its pipeline, and a batch stays open while
 * its EndDate is null. Trust items and test items link through TrustBatchItemId, and the checks
 * for cancelling a joint or finding its results join those two tables. Each method looks rows up
 * by id and submits its own change; one whose row is missing does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Point batches of the pipe welding process (Batch_PointBatch): the joints of one welder, detection type and
    /// rate, from which the points to test are chosen.
    /// </summary>
    public static class Batch_PointBatchService
    {
        public static Model.Batch_PointBatch GetPointBatchById(string pointBatchId)
        {
            return Funs.DB.Batch_PointBatch.FirstOrDefault(x => x.PointBatchId == pointBatchId);
        }

        /// <summary>Ends the batch at the date.</summary>
        public static void UpdatePointBatch(string pointBatchId, DateTime? endDate)
        {
            var db = Funs.DB;
            var b = db.Batch_PointBatch.FirstOrDefault(x => x.PointBatchId == pointBatchId);
            if (b != null)
            {
                // An end date closes the batch to new joints, since InsertPointBatch only adds to
                // batches whose EndDate is null; passing null opens it again.
                b.EndDate = endDate;
                db.SubmitChanges();
            }
        }

        public static void UpdatePointBatch(Model.Batch_PointBatch pointBatch)
        {
            var db = Funs.DB;
            var b = db.Batch_PointBatch.FirstOrDefault(x => x.PointBatchId == pointBatch.PointBatchId);
            if (b != null)
            {
                // Only the trust, end, clear and check state are copied; the batch's welder,
                // detection type, rate and code stay as created.
                b.IsTrust = pointBatch.IsTrust;
                b.EndDate = pointBatch.EndDate;
                b.ClearDate = pointBatch.ClearDate;
                b.IsCheck = pointBatch.IsCheck;
                db.SubmitChanges();
            }
        }

        public static void UpdatePointBatchClearDate(string pointBatchId, DateTime? clearDate)
        {
            var db = Funs.DB;
            var b = db.Batch_PointBatch.FirstOrDefault(x => x.PointBatchId == pointBatchId);
            if (b != null)
            {
                // The clear date is what IsPointBatchClose tests, and null turns the batch back to
                // not closed.
                b.ClearDate = clearDate;
                db.SubmitChanges();
            }
        }

        public static void UpdatePointTrustState(string pointBatchId, bool isTrust)
        {
            var db = Funs.DB;
            var b = db.Batch_PointBatch.FirstOrDefault(x => x.PointBatchId == pointBatchId);
            if (b != null)
            {
                // Only the trust flag changes; UpdatePointBatch with a whole batch sets it
                // together with the dates and check state.
                b.IsTrust = isTrust;
                db.SubmitChanges();
            }
        }

        /// <summary>True when the batch has been closed (has a clear date).</summary>
        public static bool IsPointBatchClose(string pointBatchId)
        {
            // A missing batch counts as not closed, as does one with only an end date.
            var b = GetPointBatchById(pointBatchId);
            return b != null && b.ClearDate.HasValue;
        }

        /// <summary>True when a joint of the batch waits for a repair check.</summary>
        public static bool GetIsShowPointRepairByPointBatchId(string pointBatchId)
        {
            // One item of the batch marked for a repair check is enough; an unknown batch id gives
            // false.
            return Funs.DB.Batch_PointBatchItem.Any(x => x.PointBatchId == pointBatchId && x.IsCheckRepair == true);
        }

        /// <summary>True when the point item is not yet in a trust.</summary>
        public static bool GetIsGenerateTrust(string pointBatchItemId)
        {
            // An item that no trust item references yet can still go into a trust; once any trust
            // item points to it, this is false.
            return !Funs.DB.Batch_BatchTrustItem.Any(x => x.PointBatchItemId == pointBatchItemId);
        }

        /// <summary>True when the item's joint may be cancelled: it has no test result yet.</summary>
        public static bool GetIsShowCancellation(string pointBatchItemId)
        {
            var db = Funs.DB;
            // The trust items of the point item are joined to their test items, and cancellation
            // is allowed while none of them has a CheckResult. An item never trusted, or trusted
            // but not yet tested, gives true.
            return !(from t in db.Batch_BatchTrustItem
                     join n in db.Batch_NDEItem on t.TrustBatchItemId equals n.TrustBatchItemId
                     where t.PointBatchItemId == pointBatchItemId && n.CheckResult != null
                     select n).Any();
        }

        /// <summary>Marks the item's joint mark: "K" expanded, "C" cut.</summary>
        public static void UpdateNewKuoOrCutJointNo(string pointBatchItemId, string mark)
        {
            var db = Funs.DB;
            var item = db.Batch_PointBatchItem.FirstOrDefault(x => x.PointBatchItemId == pointBatchItemId);
            if (item != null)
            {
                // Only the mark changes; the item's point state and dates stay as they are.
                item.JointMark = mark;
                db.SubmitChanges();
            }
        }

        /// <summary>Cancels the joint (its number is void).</summary>
        public static void CancellationJointNo(string weldJointId)
        {
            var db = Funs.DB;
            var joint = db.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == weldJointId);
            if (joint != null)
            {
                // The joint row stays in place and is only flagged; its points, trusts and results
                // are not touched here.
                joint.IsCancel = true;
                db.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// The joints of a point batch (Batch_PointBatchItem); PointState "1" is a chosen point, "2" an expanded one.
    /// </summary>
    public static class Batch_PointBatchItemService
    {
        public static Model.Batch_PointBatchItem GetPointBatchItemByPointBatchItemId(string pointBatchItemId)
        {
            return Funs.DB.Batch_PointBatchItem.FirstOrDefault(x => x.PointBatchItemId == pointBatchItemId);
        }

        public static List<Model.View_Batch_PointBatchItem> GetViewPointBatchItemByPointBatchId(string pointBatchId)
        {
            return Funs.DB.View_Batch_PointBatchItem.Where(x => x.PointBatchId == pointBatchId).ToList();
        }

        public static void UpdatePointBatchItem(string pointBatchItemId, string pointState, DateTime? pointDate)
        {
            var db = Funs.DB;
            var item = db.Batch_PointBatchItem.FirstOrDefault(x => x.PointBatchItemId == pointBatchItemId);
            if (item != null)
            {
                // State and date are stored as given, null included.
                item.PointState = pointState;
                item.PointDate = pointDate;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Works as the three-argument overload but also stores the repair date, null included.
        /// </summary>
        public static void UpdatePointBatchItem(string pointBatchItemId, string pointState, DateTime? pointDate, DateTime? repairDate)
        {
            var db = Funs.DB;
            var item = db.Batch_PointBatchItem.FirstOrDefault(x => x.PointBatchItemId == pointBatchItemId);
            if (item != null)
            {
                item.PointState = pointState;
                item.PointDate = pointDate;
                item.RepairDate = repairDate;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Puts a welded joint into the open point batch of its welder for each detection type of its pipeline
        /// (a new batch when none is open).
        /// </summary>
        public static void InsertPointBatch(string projectId, string welderId, string weldJointId, DateTime? weldingDate)
        {
            var db = Funs.DB;
            var joint = db.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == weldJointId);
            // A joint or pipeline that cannot be found ends the call with nothing added.
            if (joint == null) return;
            var pipeline = db.Pipeline_Pipeline.FirstOrDefault(x => x.PipelineId == joint.PipelineId);
            if (pipeline == null) return;
            // Each detection type row of the pipeline is handled on its own, so one joint can end
            // up in several batches, one per detection type.
            var types = db.Pipeline_PipelineDetectionType.Where(x => x.PipelineId == pipeline.PipelineId).ToList();
            foreach (var type in types)
            {
                // A joint already in any batch of this detection type is skipped, so calling again
                // for the same joint adds no second item for that type.
                if (db.Batch_PointBatchItem.Any(x => x.WeldJointId == weldJointId && db.Batch_PointBatch.Any(b => b.PointBatchId == x.PointBatchId && b.DetectionTypeId == type.DetectionTypeId)))
                {
                    continue;
                }
                // An open batch must match the project, the pipeline's unit and installation, the
                // welder, and both the detection type and rate; a batch with an end date takes no
                // more joints.
                var batch = db.Batch_PointBatch.FirstOrDefault(x => x.ProjectId == projectId && x.UnitId == pipeline.UnitId && x.InstallationId == pipeline.InstallationId
                    && x.WelderId == welderId && x.DetectionTypeId == type.DetectionTypeId && x.DetectionRateId == type.DetectionRateId && x.EndDate == null);
                if (batch == null)
                {
                    var welder = db.Welder_Welder.FirstOrDefault(x => x.WelderId == welderId);
                    var detection = db.Base_DetectionType.FirstOrDefault(x => x.DetectionTypeId == type.DetectionTypeId);
                    var rate = db.Base_DetectionRate.FirstOrDefault(x => x.DetectionRateId == type.DetectionRateId);
                    string prefix = (welder != null ? welder.WelderCode : "") + "-" + (detection != null ? detection.DetectionTypeCode : "") + "-" + (rate != null ? rate.DetectionRateCode : "") + "-";
                    // The code prefix joins welder code, detection type code and rate code with
                    // dashes, leaving a part empty when its row is not found; codes W01, RT and R1
                    // give W01-RT-R1-, and a missing welder gives -RT-R1-. PointBatchCode comes
                    // from the SpGetThreeNumber procedure, given the table, column, project and
                    // this prefix.
                    batch = new Model.Batch_PointBatch
                    {
                        PointBatchId = SQLHelper.GetNewID(typeof(Model.Batch_PointBatch)),
                        PointBatchCode = SQLHelper.RunProcNewId("SpGetThreeNumber", "dbo.Batch_PointBatch", "PointBatchCode", projectId, prefix),
                        ProjectId = projectId,
                        UnitId = pipeline.UnitId,
                        InstallationId = pipeline.InstallationId,
                        WelderId = welderId,
                        DetectionTypeId = type.DetectionTypeId,
                        DetectionRateId = type.DetectionRateId,
                        StartDate = DateTime.Now,
                    };
                    // The new batch is submitted first so its row exists before the item that
                    // refers to it is stored.
                    db.Batch_PointBatch.InsertOnSubmit(batch);
                    db.SubmitChanges();
                }
                // WeldingDate is the date passed in; CreatDate records when the joint entered the
                // batch.
                db.Batch_PointBatchItem.InsertOnSubmit(new Model.Batch_PointBatchItem
                {
                    PointBatchItemId = SQLHelper.GetNewID(typeof(Model.Batch_PointBatchItem)),
                    PointBatchId = batch.PointBatchId,
                    WeldJointId = weldJointId,
                    WeldingDate = weldingDate,
                    CreatDate = DateTime.Now,
                });
                // Each item is submitted inside the loop, so a failure on a later type leaves the
                // items of earlier types saved.
                db.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// Trusts (Batch_BatchTrust): the points sent to a testing unit.
    /// </summary>
    public static class Batch_BatchTrustService
    {
        public static Model.Batch_BatchTrust GetBatchTrustById(string trustBatchId)
        {
            return Funs.DB.Batch_BatchTrust.FirstOrDefault(x => x.TrustBatchId == trustBatchId);
        }

        public static Model.View_Batch_BatchTrust GetBatchTrustViewById(string trustBatchId)
        {
            return Funs.DB.View_Batch_BatchTrust.FirstOrDefault(x => x.TrustBatchId == trustBatchId);
        }

        public static void AddBatchTrust(Model.Batch_BatchTrust trust)
        {
            Funs.DB.Batch_BatchTrust.InsertOnSubmit(trust);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateBatchTrust(Model.Batch_BatchTrust trust)
        {
            var db = Funs.DB;
            var old = db.Batch_BatchTrust.FirstOrDefault(x => x.TrustBatchId == trust.TrustBatchId);
            if (old != null)
            {
                // Only these fields are copied; the trust's unit, installation and detection type,
                // which InitTrustBatchDropDownList filters on, are not changed here.
                old.TrustBatchCode = trust.TrustBatchCode;
                old.TrustDate = trust.TrustDate;
                old.TopointBatch = trust.TopointBatch;
                old.TestStandard = trust.TestStandard;
                old.NDEUuit = trust.NDEUuit;
                old.IsCheck = trust.IsCheck;
                db.SubmitChanges();
            }
        }

        public static void BatchTrustNDEUnit(string trustBatchId, string ndeUnitId)
        {
            var db = Funs.DB;
            var old = db.Batch_BatchTrust.FirstOrDefault(x => x.TrustBatchId == trustBatchId);
            if (old != null)
            {
                // Sets only the testing unit, leaving code, dates and standard as they are.
                old.NDEUuit = ndeUnitId;
                db.SubmitChanges();
            }
        }

        public static void BatchTrustTestStandard(string trustBatchId, string testStandard)
        {
            var db = Funs.DB;
            var old = db.Batch_BatchTrust.FirstOrDefault(x => x.TrustBatchId == trustBatchId);
            if (old != null)
            {
                old.TestStandard = testStandard;
                db.SubmitChanges();
            }
        }

        public static void DeleteBatchTrustById(string trustBatchId)
        {
            var db = Funs.DB;
            var old = db.Batch_BatchTrust.FirstOrDefault(x => x.TrustBatchId == trustBatchId);
            if (old != null)
            {
                // Only the trust row is removed; its trust items are not deleted by this method.
                db.Batch_BatchTrust.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>The trusts of the unit, installation and detection type (with a joint on the pipeline code given).</summary>
        public static void InitTrustBatchDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string unitId, string installationId, string detectionTypeId, string pipelineCode, string pleaseText)
        {
            var db = Funs.DB;
            var q = from x in db.Batch_BatchTrust
                    where x.UnitId == unitId && x.InstallationId == installationId && x.DetectionTypeId == detectionTypeId
                    select x;
            // A non-empty pipelineCode keeps only trusts with at least one item whose pipeline
            // code contains it as a substring, so P-10 also matches P-101; null or empty means no
            // pipeline filter.
            if (!string.IsNullOrEmpty(pipelineCode))
            {
                q = q.Where(x => db.View_Batch_BatchTrustItem.Any(i => i.TrustBatchId == x.TrustBatchId && i.PipelineCode.Contains(pipelineCode)));
            }
            dropName.DataValueField = "TrustBatchId";
            dropName.DataTextField = "TrustBatchCode";
            dropName.DataSource = q.OrderBy(x => x.TrustBatchCode).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }

    /// <summary>
    /// The joints of a trust (Batch_BatchTrustItem).
    /// </summary>
    public static class Batch_BatchTrustItemService
    {
        public static Model.Batch_BatchTrustItem GetBatchTrustItemById(string trustBatchItemId)
        {
            return Funs.DB.Batch_BatchTrustItem.FirstOrDefault(x => x.TrustBatchItemId == trustBatchItemId);
        }

        public static List<Model.Batch_BatchTrustItem> GetBatchTrustItemByTrustBatchId(string trustBatchId)
        {
            // Returns the trust's items in no set order, or an empty list for an unknown trust.
            return Funs.DB.Batch_BatchTrustItem.Where(x => x.TrustBatchId == trustBatchId).ToList();
        }

        public static List<Model.View_Batch_BatchTrustItem> GetViewBatchTrustItem(string trustBatchId)
        {
            return Funs.DB.View_Batch_BatchTrustItem.Where(x => x.TrustBatchId == trustBatchId).ToList();
        }

        public static void AddBatchTrustItem(Model.Batch_BatchTrustItem item)
        {
            Funs.DB.Batch_BatchTrustItem.InsertOnSubmit(item);
            Funs.DB.SubmitChanges();
        }

        public static void DeleteTrustItemByTrustBatchItemId(string trustBatchItemId)
        {
            var db = Funs.DB;
            var old = db.Batch_BatchTrustItem.FirstOrDefault(x => x.TrustBatchItemId == trustBatchItemId);
            if (old != null)
            {
                // Only the trust item goes; test items that reference it by TrustBatchItemId stay,
                // unlike in DeleteAllNDEInfoToWeldJoint.
                db.Batch_BatchTrustItem.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static void UpdateIsCancelTrust(string trustBatchItemId, bool? isCancelTrust, string cancelReason, string remark)
        {
            var db = Funs.DB;
            var old = db.Batch_BatchTrustItem.FirstOrDefault(x => x.TrustBatchItemId == trustBatchItemId);
            if (old != null)
            {
                // The cancel flag, reason and remark are written together, so passing null for
                // reason or remark clears them.
                old.IsCancelTrust = isCancelTrust;
                old.CancelReason = cancelReason;
                old.Remark = remark;
                db.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// Test reports (Batch_NDE).
    /// </summary>
    public static class Batch_NDEService
    {
        public static Model.View_Batch_NDE GetNDEViewById(string ndeId)
        {
            return Funs.DB.View_Batch_NDE.FirstOrDefault(x => x.NDEID == ndeId);
        }

        public static bool IsExistNDECode(string ndeCode, string ndeId, string projectId)
        {
            // With ndeId null every report in the project counts, which suits a new report; with
            // an id that report is left out, so saving an edit under its own code is no clash. The
            // same code in another project is allowed.
            return Funs.DB.Batch_NDE.Any(x => x.NDECode == ndeCode && x.ProjectId == projectId && (ndeId == null || x.NDEID != ndeId));
        }

        public static void AddNDE(Model.Batch_NDE nde)
        {
            Funs.DB.Batch_NDE.InsertOnSubmit(nde);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateNDE(Model.Batch_NDE nde)
        {
            var db = Funs.DB;
            var old = db.Batch_NDE.FirstOrDefault(x => x.NDEID == nde.NDEID);
            if (old != null)
            {
                foreach (var p in typeof(Model.Batch_NDE).GetProperties())
                {
                    // Every public property but NDEID is copied, nulls included, so the caller
                    // passes the whole report, not only changed fields.
                    if (p.Name != "NDEID") p.SetValue(old, p.GetValue(nde));
                }
                db.SubmitChanges();
            }
        }

        public static void DeleteNDEById(string ndeId)
        {
            var db = Funs.DB;
            var old = db.Batch_NDE.FirstOrDefault(x => x.NDEID == ndeId);
            if (old != null)
            {
                // The report's test items are queued for deletion with the report and removed in
                // the same SubmitChanges.
                db.Batch_NDEItem.DeleteAllOnSubmit(db.Batch_NDEItem.Where(x => x.NDEID == ndeId));
                db.Batch_NDE.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// Test results of the trust's joints (Batch_NDEItem).
    /// </summary>
    public static class Batch_NDEItemService
    {
        public static Model.Batch_NDEItem GetNDEItemById(string ndeItemId)
        {
            return Funs.DB.Batch_NDEItem.FirstOrDefault(x => x.NDEItemID == ndeItemId);
        }

        public static List<Model.Batch_NDEItem> GetNDEItemByNDEID(string ndeId)
        {
            return Funs.DB.Batch_NDEItem.Where(x => x.NDEID == ndeId).ToList();
        }

        public static Model.Batch_NDEItem GetNDEItemByTrustItemId(string trustBatchItemId)
        {
            // Returns the first test item of the trust item, or null when it has not been tested.
            return Funs.DB.Batch_NDEItem.FirstOrDefault(x => x.TrustBatchItemId == trustBatchItemId);
        }

        public static List<Model.View_Batch_NDEItem> GetViewNDEItem(string ndeId)
        {
            return Funs.DB.View_Batch_NDEItem.Where(x => x.NDEID == ndeId).ToList();
        }

        /// <summary>True when the joint has a test result.</summary>
        public static bool IsCheckedByWeldJoint(string weldJointId)
        {
            var db = Funs.DB;
            // A joint counts as checked once any of its trust items has a test item with a
            // CheckResult; a test item with a null result does not count.
            return (from t in db.Batch_BatchTrustItem
                    join n in db.Batch_NDEItem on t.TrustBatchItemId equals n.TrustBatchItemId
                    where t.WeldJointId == weldJointId && n.CheckResult != null
                    select n).Any();
        }

        public static void AddNDEItem(Model.Batch_NDEItem item)
        {
            Funs.DB.Batch_NDEItem.InsertOnSubmit(item);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateNDEItem(Model.Batch_NDEItem item)
        {
            var db = Funs.DB;
            var old = db.Batch_NDEItem.FirstOrDefault(x => x.NDEItemID == item.NDEItemID);
            if (old != null)
            {
                // When item is the tracked instance itself, copying is skipped and its edits are
                // just submitted; otherwise every property but NDEItemID is copied, nulls
                // included.
                if (!ReferenceEquals(old, item))
                {
                    foreach (var p in typeof(Model.Batch_NDEItem).GetProperties())
                    {
                        if (p.Name != "NDEItemID") p.SetValue(old, p.GetValue(item));
                    }
                }
                db.SubmitChanges();
            }
        }

        public static void DeleteNDEItemByNDEItemID(string ndeItemId)
        {
            var db = Funs.DB;
            var old = db.Batch_NDEItem.FirstOrDefault(x => x.NDEItemID == ndeItemId);
            if (old != null)
            {
                db.Batch_NDEItem.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>Removes the joint's points, trust items and test results (the joint leaves its weld report).</summary>
        public static void DeleteAllNDEInfoToWeldJoint(string weldJointId)
        {
            var db = Funs.DB;
            // The trust items are loaded first because their ids select the test items to delete.
            var trustItems = db.Batch_BatchTrustItem.Where(x => x.WeldJointId == weldJointId).ToList();
            foreach (var t in trustItems)
            {
                db.Batch_NDEItem.DeleteAllOnSubmit(db.Batch_NDEItem.Where(x => x.TrustBatchItemId == t.TrustBatchItemId));
            }
            // Test items, trust items and point items of the joint are all removed in one
            // SubmitChanges; the joint row and the batch and trust headers remain.
            db.Batch_BatchTrustItem.DeleteAllOnSubmit(trustItems);
            db.Batch_PointBatchItem.DeleteAllOnSubmit(db.Batch_PointBatchItem.Where(x => x.WeldJointId == weldJointId));
            db.SubmitChanges();
        }
    }
}
