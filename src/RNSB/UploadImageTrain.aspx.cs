/*
 * Accepts one POSTed image and a label form field. It saves the image as a timestamped .jpg under
 * FileUpload and passes the path and label to BLL.libOpenCV.DoTrainImage. A result of 0 marks the
 * welder and the storeman whose identity card equals the label as face-trained. Every result code,
 * and any exception, is reported as plain text in the response.
 */
using BLL;
using FineUIPro;
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.RNSB
{
    public partial class UploadImageTrain : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any method other than POST gets a text message, and no upload is attempted.
            if (Request.ServerVariables["Request_Method"] == "POST") 
            {
                DoUpload();
            }
            else
            {
                Response.Write("请使用POST方法，上传图像!");
            }
        }

        private void DoUpload()
        {
            // Zero files or more than one file are rejected with a message; only the single-file
            // case goes on.
            if (Request.Files.Count != 1)
            {
                Response.Write("没有上传一个文件！");
            }
            else if (Request.Files[0].FileName == "")
            {
                Response.Write("上传文件为空！");
            }
            else
            {
                try
                {
                    // If the label field is missing, Trim on null throws and the catch writes
                    // "exception!". A blank label returns before any file is saved.
                    String label = Request.Form["label"].Trim();
                    if (string.IsNullOrEmpty(label))
                    {
                        Response.Write("村签不能为空！");
                        return;
                    }
                    // The file is named from the current time as yyyyMMddHHmmss, inside the folder
                    // that ~/FileUpload/ maps to.
                    String fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
                    String filePath = Server.MapPath("~/FileUpload/") + fileName + ".jpg";
                  
                    //temporary store
                    Request.Files[0].SaveAs(filePath);

                    //open and convert 
                    int result = BLL.libOpenCV.DoTrainImage(filePath, label);

                    switch (result)
                    {
                        // Both lookups run on the same label. A label that matches a welder and a
                        // storeman marks both, and a label that matches neither still reports
                        // success.
                        case 0:
                            #region 根据身份证，更新是否脸部图像采集为true
                            var welder = BLL.HJGL_PersonManageService.GetWelderByIdentityCard(label);
                            if (welder!=null)
                            {
                                welder.IsFaceTrain = true;
                                welder.WED_ID = welder.WED_ID;
                                BLL.HJGL_PersonManageService.UpdateBSWelderIsFaceTrain(welder);
                            }
                            var storeman = BLL.StoremanInfoService.GetStoremanByIdentityCard(label);
                            if (storeman!=null)
                            {
                                storeman.IsFaceTrain = true;
                                storeman.StoremanId = storeman.StoremanId;
                                BLL.StoremanInfoService.UpdateStoreManIsFaceTrain(storeman);
                            }
                            #endregion

                            Response.Write("人脸采集成功！");
                            break;
                        case 1:
                            Response.Write("文件打开失败！");
                            break;
                        case 2:
                            Response.Write("未检测到人脸！");
                            break;
                        case 3:
                            Response.Write("人脸检测加载失败!");
                            break;
                        default:
                            Response.Write("未知错误!");
                            break;
                    }
                    // The saved image is removed after the result message has been written.
                    System.IO.File.Delete(filePath);

                }
                catch
                {
                    Response.Write("exception!");
                }
                Response.End();
            }

        }
    }
}
