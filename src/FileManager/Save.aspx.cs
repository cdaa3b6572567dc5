/*
 * Saves an uploaded Office document into the database, with the metadata taken from posted form
 * fields. Page_Load copies the form values into public fields and then calls saveoffice. That
 * method decides between insert and update from txtFileId, and only stores a posted file whose key
 * is EDITFILE. typeFlag "00" writes the full Common_FileManage row. BLL.Const.TempFileTemplate
 * only replaces the content of a CQMS_TempFile row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Data.SqlClient;


namespace FineUIPro.Web.FileManager
{
    public partial class Save : System.Web.UI.Page
    {
        public string url;
        public string newofficetype;
        public string filetype;
        public string readURL;
        public string typeFlag;

        public string txtFileId;
        public string txtFileCode;
        public string txtFileName;
        public string drpBigType;
        public string drpSmallType;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Every field is filled from Request.Form before saveoffice runs, because saveoffice
            // reads them instead of the request.
            this.txtFileId = Request.Form["txtFileId"];
            this.txtFileCode = Request.Form["txtFileCode"];
            this.txtFileName = Request.Form["txtFileName"];
            this.drpBigType = Request.Form["drpBigType"];
            this.filetype = Request.Form["filetype"];
            this.drpSmallType = Request.Form["drpSmallType"];
            this.typeFlag = Request.Form["typeFlag"];

            this.saveoffice();
        }

        public void saveoffice()
        {
            HttpFileCollection files = Request.Files;
            HttpPostedFile hpfile;

            bool bAdd;
            // An empty or whitespace-only txtFileId means a new record (insert). Any other value
            // is treated as the key of an existing row to update.
            if (txtFileId.Length == 0 || txtFileId.Trim().Length == 0)
            {
                bAdd = true;
            }
            else
            {
                bAdd = false;
            }

            // With no uploaded files, only a text message is written and no connection is opened.
            if (files.Count == 0)
            {
                Response.Write("没有文件上传!");
            }
            else
            {
                SqlConnection myConnection = new SqlConnection(BLL.Funs.ConnString);
                if (myConnection.State == ConnectionState.Closed) myConnection.Open();
                try
                {
                    for (int i = 0; i < files.Count; i++)
                    {
                        hpfile = files[i];
                        int filelen = hpfile.ContentLength;
                        System.IO.Stream fstream = hpfile.InputStream;
                        // The buffer is sized from the stream length and filled from ContentLength
                        // bytes, so the whole upload is held in memory before the write.
                        Byte[] fdata = new Byte[fstream.Length];
                        fstream.Read(fdata, 0, filelen);

                        //保存office文件 
                        if (files.GetKey(i).ToUpper() == "EDITFILE")
                        {
                            string command = "";
                            if (typeFlag == "00")
                            {
                                if (bAdd)
                                {
                                    // The trailing SCOPE_IDENTITY() makes the batch return the new
                                    // row's identity, which ExecuteScalar below picks up.
                                    command = "INSERT INTO Common_FileManage (FileCode,FileName,FileSize,FileType,BigType,SmallType,FileCreate,FileDate,FileContent) Values(@FileCode, @FileName, @FileSize,@FileType,@BigType,@SmallType,@FileCreate,@FileDate,@FileContent) select SCOPE_IDENTITY() ";
                                }
                                else
                                {
                                    command = "Update Common_FileManage Set FileCode=@FileCode,FileName=@FileName,FileSize=@FileSize,FileType=@FileType,BigType=@BigType,SmallType=@SmallType,FileCreate=@FileCreate,FileDate=@FileDate,FileContent=@FileContent  WHERE FileId=@FileId";
                                }
                            }
                            if (typeFlag == BLL.Const.TempFileTemplate)
                            {
                                // For the temp-file template only the binary content column
                                // changes, keyed by o_pkid, and the name and type fields are
                                // ignored.
                                command = "Update dbo.CQMS_TempFile Set o_file=@FileContent  WHERE o_pkid=@FileId";
                            }

                            SqlCommand myCommand = new SqlCommand(command, myConnection);
                            if (typeFlag == "00")
                            {
                                // These metadata parameters are only added for typeFlag "00",
                                // matching the columns named in that branch's INSERT or UPDATE
                                // text.
                                myCommand.Parameters.Add("@FileCode", SqlDbType.NVarChar).Value = this.txtFileCode;
                                myCommand.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = this.txtFileName;
                                myCommand.Parameters.Add("@FileSize", SqlDbType.NVarChar).Value = hpfile.ContentLength;
                                myCommand.Parameters.Add("@FileType", SqlDbType.NVarChar).Value = this.filetype;
                                myCommand.Parameters.Add("@BigType", SqlDbType.NVarChar).Value = this.drpBigType;
                                myCommand.Parameters.Add("@SmallType", SqlDbType.VarChar).Value = this.drpSmallType;
                                myCommand.Parameters.Add("@FileDate", SqlDbType.DateTime).Value = DateTime.Now;
                                // The creator is the user id of the Model.Sys_User stored in
                                // session under "CurrUser"; FileDate is the server's current time.
                                myCommand.Parameters.Add("@FileCreate", SqlDbType.NVarChar).Value = ((Model.Sys_User)Session["CurrUser"]).UserId;
                                myCommand.Parameters.Add("@FileContent", SqlDbType.Image).Value = fdata;
                            }
                            else
                            {
                                myCommand.Parameters.Add("@FileContent", SqlDbType.Image).Value = fdata;
                            }
                            if (!bAdd)
                            {
                                // @FileId is bound only when updating, since the INSERT text has
                                // no FileId placeholder.
                                myCommand.Parameters.Add("@FileId", SqlDbType.NVarChar).Value = this.txtFileId;
                            }

                            if (bAdd)
                            {
                                // On insert, the new identity returned by the query replaces the
                                // empty txtFileId.
                                this.txtFileId = myCommand.ExecuteScalar().ToString();
                            }
                            else
                            {
                                myCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
                finally
                {
                    // The connection is closed in finally, so it is released even when a command
                    // throws.
                    myConnection.Close();
                }
            }
        }
    }
}
