/*
 * Collects the attachments of either the signed-contract or the contract-management records into a
 * timestamped temp folder, zips that folder, streams the zip to the browser, and then deletes both
 * the folder and the zip. btnBatchDownload_Click picks the table from drpDownloadType, cleans each
 * stored file name and copies each existing file. Only after all copies are made does it call
 * FileZipDownload, which archives the folder as it stands. DownloadFileByHttpUrl builds an
 * in-memory zip from URLs instead and writes it to a local folder. btnSelectAll_Click rebuilds the
 * page filters as parameterised SQL to select every matching grid row.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedData : PageBase
    {
        #region 加载
               
                protected void btnBatchDownload_Click(object sender, EventArgs e)
                {
                    // Site root, with backslashes turned to forward slashes; each stored relative
                    // AttachUrl is appended to it directly to form the source path.
                    string ContractPath = Server.MapPath("~/").Replace('\\', '/');

                    #region  获取路径以及文件夹名称
                    string fileName;
                    // Fourteen digits, year through second, shared by the temp folder name and the
                    // zip name, so one click's folder and archive always match.
                    fileName = DateTime.Now.ToString("yyyyMMddHHmmss");

                    // Value 0 is the unselected entry; 1 and 2 choose the source table, and any
                    // other value ends the handler with no response.
                    if (drpDownloadType.SelectedValue == "0")
                    {
                        Alert.ShowInParent("Please select Download!");
                        return;
                    }
                    if (drpDownloadType.SelectedValue == "1")
                    {
                        #region  创建文件夹
                        // The folder path mixes the forward-slash root with backslashes; it is
                        // normalised to forward slashes only when handed to FileZipDownload.
                        string destContractPath = ContractPath + "FileUpload\\Temp\\SignedContracts_" + fileName;
                        string zipContractFileName = "SignedContracts_" + fileName;
                        //判断目标文件夹目录是否存在
                        if (!Directory.Exists(destContractPath))
                        {
                            Directory.CreateDirectory(destContractPath); //不存在则创建
                        }

                        // Only rows with a non-empty AttachUrl are read, and each value is treated
                        // as a single relative file path.
                        var Contracts = Funs.DB.FC_SignedContracts.Where(x => x.AttachUrl != null && x.AttachUrl != "")
                                                  .Select(x => x.AttachUrl).ToList();

                        foreach (string path in Contracts)
                        {
                            string orignFile = ContractPath + path.Replace('\\', '/');

                            // The last segment after a forward slash is the stored file name;
                            // backslashes were converted above, so both separator styles split the
                            // same way.
                            string[] files = orignFile.Split('/');
                            string file = files[files.Count() - 1];

                            // Drops everything up to and including the first tilde; with no tilde,
                            // IndexOf gives -1 and the whole name is kept.
                            string fileEnd = file.Substring(file.IndexOf("~") + 1);

                            //文件名包含下划线,则去掉登录人ID_，这是 用部门ID_也需要去掉
                            if (fileEnd.Contains("_"))
                            {
                                //若果第一个就是_，那么直接子串
                                if (fileEnd.Substring(0, 1) == "_")
                                {
                                    // A leading underscore means an empty prefix, so only that
                                    // character is dropped: '_a.pdf' becomes 'a.pdf'.
                                    fileEnd = fileEnd.Substring(1, fileEnd.Length - 1);
                                }
                                else //否则，去掉【用户ID_】，去掉【下划线】
                                {
                                    // Example: 'abc_report_v2.pdf' splits to 'abc', Replace
                                    // removes every 'abc' in the name giving '_report_v2.pdf', and
                                    // Substring(1) then yields 'report_v2.pdf'.
                                    fileEnd = fileEnd.Replace(fileEnd.Split('_')[0], "");
                                    fileEnd = fileEnd.Substring(1);
                                }
                            }

                            // Stripping the prefix can give two attachments the same name; a
                            // numbered suffix is then added so the later copy keeps its own file.
                            string destFile = destContractPath + "/" + fileEnd;
                            // With a.pdf already copied, the loop tries a(1).pdf, then a(2).pdf,
                            // until a free name appears; the counter restarts at 1 for each
                            // attachment.
                            int dupIndex = 1;
                            while (File.Exists(destFile))
                            {
                                destFile = destContractPath + "/" + Path.GetFileNameWithoutExtension(fileEnd) + "(" + dupIndex++ + ")" + Path.GetExtension(fileEnd);
                            }

                            // A source file missing on disk is skipped without notice, so the zip
                            // holds only attachments that exist.
                            if (File.Exists(orignFile))
                            {
                                // destFile was just checked not to exist, so the overwrite flag
                                // does not replace an earlier attachment.
                                File.Copy(orignFile, destFile, true);
                            }
                        }

                        // FileZipDownload ends the response, so nothing should write output after
                        // this call.
                        FileZipDownload(destContractPath.Replace('\\', '/'), zipContractFileName);//附件打包
                    }
                    #endregion

                    // Same steps as option 1 but reading FC_ContractManagement and using a
                    // different folder and zip prefix; a change to the name cleaning or copying in
                    // one branch needs mirroring in the other.
                    if (drpDownloadType.SelectedValue == "2")
                    {
                        #region  创建文件夹
                        string destContractPath = ContractPath + "FileUpload\\Temp\\ContractManagement_" + fileName;
                        string zipContractFileName = "ContractManagement_" + fileName;
                        //判断目标文件夹目录是否存在
                        if (!Directory.Exists(destContractPath))
                        {
                            Directory.CreateDirectory(destContractPath); //不存在则创建
                        }

                        var Contracts = Funs.DB.FC_ContractManagement.Where(x => x.AttachUrl != null && x.AttachUrl != "")
                                                  .Select(x => x.AttachUrl).ToList();

                        foreach (string path in Contracts)
                        {
                            string orignFile = ContractPath + path.Replace('\\', '/');

                            string[] files = orignFile.Split('/');
                            string file = files[files.Count() - 1];

                            string fileEnd = file.Substring(file.IndexOf("~") + 1);

                            //文件名包含下划线,则去掉登录人ID_，这是 用部门ID_也需要去掉
                            if (fileEnd.Contains("_"))
                            {
                                //若果第一个就是_，那么直接子串
                                if (fileEnd.Substring(0, 1) == "_")
                                {
                                    fileEnd = fileEnd.Substring(1, fileEnd.Length - 1);
                                }
                                else //否则，去掉【用户ID_】，去掉【下划线】
                                {
                                    fileEnd = fileEnd.Replace(fileEnd.Split('_')[0], "");
                                    fileEnd = fileEnd.Substring(1);
                                }
                            }

                            string destFile = destContractPath + "/" + fileEnd;
                            int dupIndex = 1;
                            while (File.Exists(destFile))
                            {
                                destFile = destContractPath + "/" + Path.GetFileNameWithoutExtension(fileEnd) + "(" + dupIndex++ + ")" + Path.GetExtension(fileEnd);
                            }

                            if (File.Exists(orignFile))
                            {
                                File.Copy(orignFile, destFile, true);
                            }
                        }
                        FileZipDownload(destContractPath.Replace('\\', '/'), zipContractFileName);//附件打包
                    }

                    #endregion
                }
                #endregion
        #endregion

        #region  帮助方法

        #region  文件打包
        /// <summary>
        /// 文件打包
        /// </summary>
        /// <param name="destFilePath">创建zip文件路径</param>
        /// <param name="zipFileName">zipN文件名称，不含扩展名.zip</param>
        private void FileZipDownload(string destFilePath, string zipFileName)
        {
            // The zip is placed beside the folder, not inside it; CreateFromDirectory throws if a
            // file already exists at this path, and this overload leaves the folder name itself
            // out of the archive entries.
            string zipFilePath = destFilePath + ".zip";
            System.IO.Compression.ZipFile.CreateFromDirectory(destFilePath, zipFilePath);//在指定目录中创建 zip 文件，选择是否在压缩文件中包括基目录。
            // The length is read from disk so that Content-Length and the TransmitFile range both
            // match the archive exactly.
            FileInfo fileInfo = new FileInfo(zipFilePath);
            long fileSize = fileInfo.Length;
            // Clears any buffered page output so that only the zip bytes reach the browser.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.ContentType = "application/x-zip-compressed";//或者"application/octet-stream"
            //设置UrlEncode和UTF-8 解决附件名称中文乱码问题
            HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(zipFileName + ".zip", System.Text.Encoding.UTF8));
            HttpContext.Current.Response.AddHeader("Content-Length", fileSize.ToString());
            HttpContext.Current.Response.TransmitFile(zipFilePath, 0, fileSize);
            HttpContext.Current.Response.Flush();
            // The request is ended here; the temp folder and the zip are deleted only after the
            // response has been flushed and closed.
            HttpContext.Current.Response.Close();//会弹出保存对话框

            //删除文件夹及其下的所有文件和子文件夹
            Funs.DeleteDir(destFilePath);
            //删除压缩文件
            File.Delete(zipFilePath);
        }
        #endregion

        /// <summary>
        /// Fetches each URL, relative to the RootUrl app setting, into a SharpZipLib archive built
        /// in memory and writes it to a local folder. It returns a message string rather than
        /// throwing: a no-attachment text, a success text, or the failure text with the exception.
        /// </summary>
        public string DownloadFileByHttpUrl(List<string> HttpUrlList, string type)
        {
            // Null or empty input returns early; blank entries inside a non-empty list are skipped
            // later, which can still produce an archive with no entries.
            if (HttpUrlList == null || HttpUrlList.Count == 0)
            {
                return "没有附件";
            }

            try
            {
                // Supplies a suffix from 1000 to 9998 (upper bound exclusive) appended to each
                // entry name so files with equal names get distinct entries.
                Random ra = new Random();
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream;

                MemoryStream ms = new MemoryStream(); //使用内存流
                zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(ms);
                // Level 6 on SharpZipLib's 0 to 9 compression scale.
                zipStream.SetLevel(6);
                foreach (string httpUrl in HttpUrlList)
                {
                    if (!string.IsNullOrWhiteSpace(httpUrl))
                    {
                        // The RootUrl setting is joined to the path with backslashes turned into
                        // forward slashes, and the whole string is then URL-decoded.
                        string fileUrl = HttpUtility.UrlDecode(ConfigurationManager.AppSettings["RootUrl"] + httpUrl.Replace('\\', '/'));
                        Console.WriteLine(fileUrl);
                        string extentionStr = Path.GetExtension(fileUrl).ToLower();
                        string fileNameStr = Path.GetFileNameWithoutExtension(fileUrl);
                        // Example: '.../files/Report.PDF' gives 'Report' and '.pdf', so the entry
                        // becomes something like 'Report4821.pdf'; LastIndexOf keeps only the text
                        // after any remaining slash.
                        string appendFileName = fileNameStr.Substring(fileNameStr.LastIndexOf("/") + 1) + ra.Next(1000, 9999) + extentionStr;

                        ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(appendFileName);
                        // The entry is opened before the request, so the response body streams
                        // straight into it in 1 KB chunks.
                        zipStream.PutNextEntry(entry);

                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fileUrl);
                        request.AllowAutoRedirect = true;
                        // The proxy object is bypassed for local addresses and authenticates with
                        // the process's default credentials.
                        WebProxy webProxy = new WebProxy();
                        webProxy.BypassProxyOnLocal = true;
                        webProxy.UseDefaultCredentials = true;
                        request.Proxy = webProxy;
                        using (Stream inputStream = request.GetResponse().GetResponseStream())
                        {
                            byte[] buf = new byte[1024];
                            int count = 0;
                            while ((count = inputStream.Read(buf, 0, buf.Length)) != 0)
                            {
                                zipStream.Write(buf, 0, count);
                            }
                            zipStream.Flush();

                        }
                    }
                }

                // Finish writes the zip's central directory but leaves the memory stream open, so
                // it can be rewound and copied into a byte array.
                zipStream.Finish();
                ms.Position = 0;

                byte[] zips;
                MemoryStream inputStream2 = ms;
                zips = new byte[ms.Length];
                inputStream2.Read(zips, 0, zips.Length);

                ms.Seek(0, SeekOrigin.Begin);

                // Output goes to a fixed folder on the machine running this code, created on first
                // use.
                string path = @"C:/DownLoad";
                //判断目标文件夹目录是否存在
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path); //不存在则创建
                }
                var dateStr = System.DateTime.Now.ToString("yyyyMMddHHmmss");

                string filename = string.Empty;
                // Type '1' selects the signed-contracts name; every other value, including null,
                // selects the contract-management name.
                if (type == "1")
                {
                    filename = "FC_Signed Contracts";
                }
                else
                {
                    filename = "FC_Contract Management";
                }

                var fileName = filename + "_" + dateStr + ".zip";
                var zipFileName = path + "\\" + fileName;

                // Create replaces any existing file with the same name.
                FileMode mode = FileMode.Create;

                using (FileStream fs = new FileStream(zipFileName, mode, FileAccess.Write))
                {
                    fs.Write(zips, 0, zips.Length);
                    fs.Close();
                    return "已下载到C://Download文件下！";
                }
            }
            catch (Exception e)
            {
                // Any failure, whether from a request or from a file write, comes back as a
                // message holding the full exception text.
                return "下载失败：" + e.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Nothing happens on change; the selected value is read only when btnBatchDownload_Click
        /// runs.
        /// </summary>
        protected void drpDownloadType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies the page's current filters as a parameterised query on View_FC_SESRelatedData
        /// and marks every matching row ID as selected in Grid1.
        /// </summary>
        protected void btnSelectAll_Click(object sender, EventArgs e)
        {
            string getUserId = CurrUser.UserId;

            // WHERE 1=1 lets every optional filter below be appended in the same ' AND ...' form.
            string strSql = @"SELECT * from View_FC_SESRelatedData WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(this.hdConstRecords.Text.Trim()))
            {
                strSql += " AND ConstRecords =@ConstRecords";
                listStr.Add(new SqlParameter("@ConstRecords", this.hdConstRecords.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdFoNo.Text.Trim()))
            {
                // The hidden FO value and txtFO each add their own LIKE condition, so when both
                // are set a row must contain both substrings.
                strSql += " AND FO_NO LIKE @FO_NO";
                listStr.Add(new SqlParameter("@FO_NO", "%" + this.hdFoNo.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtFO.Text.Trim()))
            {
                strSql += " AND FO_NO LIKE @FO";
                listStr.Add(new SqlParameter("@FO", "%" + this.txtFO.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.hdDiscipline.Text.Trim()))
            {
                strSql += " AND DisciplineId =@disciplineId";
                listStr.Add(new SqlParameter("@disciplineId", this.hdDiscipline.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdContractor.Text.Trim()))
            {
                strSql += " AND ContractorId =@ContractorId";
                listStr.Add(new SqlParameter("@ContractorId", this.hdContractor.Text.Trim()));
            }
            // "null" is the drop-down's no-selection value; a chosen contractor adds a second
            // ContractorId condition alongside any hidden-field one, and both must match.
            if (this.drpContractor.SelectedValue != "null")
            {
                strSql += " AND ContractorId =@con";
                listStr.Add(new SqlParameter("@con", this.drpContractor.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.hdContractAdmin.Text.Trim()))
            {
                strSql += " AND Contract_AdminId =@Contract_Admin";
                listStr.Add(new SqlParameter("@Contract_Admin", this.hdContractAdmin.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdBuyer.Text.Trim()))
            {
                strSql += " AND Buyer=@Buyer";
                listStr.Add(new SqlParameter("@Buyer", this.hdBuyer.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdMainCoord.Text.Trim()))
            {
                strSql += " AND Main_CoordinatorId =@Main_Coordinator";
                listStr.Add(new SqlParameter("@Main_Coordinator", this.hdMainCoord.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdMCDepartment.Text.Trim()))
            {
                strSql += " AND MCDept=@MCDept";
                listStr.Add(new SqlParameter("@MCDept", this.hdMCDepartment.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdFCStatus.Text.Trim()))
            {
                strSql += " AND FC_Status=@FC_Status";
                listStr.Add(new SqlParameter("@FC_Status", this.hdFCStatus.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.hdFoType.Text.Trim()))
            {
                strSql += " AND FOTypeId=@FOTypeId";
                listStr.Add(new SqlParameter("@FOTypeId", this.hdFoType.Text.Trim()));
            }

            SqlParameter[] parameter = listStr.ToArray();
            var table = SQLHelper.GetDataTableRunText(strSql, parameter);

            List<string> values = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                // Grid1's selected row IDs are taken from the view's ID column as strings.
                values.Add(row["ID"].ToString());
            }
            Grid1.SelectedRowIDArray = values.ToArray();
        }
    }
}
