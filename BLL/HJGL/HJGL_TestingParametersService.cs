/*
 * Stores the radiographic testing process parameters of welds in
 * HJGL_WeldingManage_TestingParameters: insert, update of a fixed field set, delete and look-up by
 * TestingParametersId.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Testing process parameters (HJGL_WeldingManage_TestingParameters).
    /// </summary>
    public static class HJGL_TestingParametersService
    {
        public static Model.HJGL_WeldingManage_TestingParameters GetTestingParametersById(string id)
        {
            return Funs.DB.HJGL_WeldingManage_TestingParameters.FirstOrDefault(e => e.TestingParametersId == id);
        }

        public static void AddTestingParameters(Model.HJGL_WeldingManage_TestingParameters item)
        {
            var db = Funs.DB;
            // No id is generated here, so TestingParametersId must already be set on the item.
            db.HJGL_WeldingManage_TestingParameters.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateTestingParameters(Model.HJGL_WeldingManage_TestingParameters item)
        {
            var db = Funs.DB;
            var old = db.HJGL_WeldingManage_TestingParameters.FirstOrDefault(e => e.TestingParametersId == item.TestingParametersId);
            if (old != null)
            {
                // These sixteen fields are copied from the argument; TestingParametersId and
                // unlisted columns keep their stored values, and an unknown id changes nothing.
                old.WeldSpecification = item.WeldSpecification;
                old.STE_ID = item.STE_ID;
                old.TestingTime = item.TestingTime;
                old.IsHot = item.IsHot;
                old.ImageQualityModel = item.ImageQualityModel;
                old.WireDiameterCode = item.WireDiameterCode;
                old.TestingEquipment = item.TestingEquipment;
                old.FilmModel = item.FilmModel;
                old.IntensifyingWay = item.IntensifyingWay;
                old.TubeVoltage = item.TubeVoltage;
                old.SourceActivity = item.SourceActivity;
                old.ExposureTime = item.ExposureTime;
                old.TransilluminationMode = item.TransilluminationMode;
                old.FocalLength = item.FocalLength;
                old.TransilluminationNum = item.TransilluminationNum;
                old.EffectiveLength = item.EffectiveLength;
                db.SubmitChanges();
            }
        }

        public static void DeleteTestingParametersById(string id)
        {
            var db = Funs.DB;
            // A missing id is a no-op, so deleting twice is harmless.
            var old = db.HJGL_WeldingManage_TestingParameters.FirstOrDefault(e => e.TestingParametersId == id);
            if (old != null)
            {
                db.HJGL_WeldingManage_TestingParameters.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }


    }
}
