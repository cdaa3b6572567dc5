/*
 * Streams a stored file from the database to the browser as an attachment, with the row chosen by
 * the docid and typeFlag query-string values. Page_Load runs doGetDocData on every request. That
 * method picks one of three queries from typeFlag, reads the first matching row, and sends column
 * 0 as the download file name. It copies column 1's bytes to the response in 10 KB chunks,
 * flushing after each one. The reader and connection are closed in a finally block.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.FileManager
{
    public partial class Read : System.Web.UI.Page
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            doGetDocData();
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        public void doGetDocData()
        {
            // The reader is declared outside the try so the finally block can close it; the
            // connection is opened before the try, so if Open throws there is nothing left to
            // close.
            SqlDataReader rdr = null;
            SqlConnection rdn = new SqlConnection(BLL.Funs.ConnString);
            if (rdn.State == ConnectionState.Closed) rdn.Open();
            try
            {
                string cmdText = string.Empty;
                // When docid is missing, or typeFlag is not "00", "110" or
                // BLL.Const.TempFileTemplate, cmdText stays empty and no headers or bytes are
                // written.
                string docidstr = Request.QueryString["docid"];
                string typeFlag = Request.QueryString["typeFlag"];
                if (!string.IsNullOrEmpty(docidstr))
                {
                    if (typeFlag == "00")
                    {
                        cmdText = "select FileName,FileContent from Common_FileManage where FileId=@docid";
                    }

                    if (typeFlag == "110")
                    {
                        cmdText = "select FinalFileName, FileContent from View_FinalFile where FinalFileCode=@docid";
                    }
                    if (typeFlag == BLL.Const.TempFileTemplate)
                    {
                        cmdText = "select o_name, o_file from dbo.CQMS_TempFile where o_pkid =@docid";
                    }
                    if (!string.IsNullOrEmpty(cmdText))
                    {
                        SqlCommand cmd = new SqlCommand(cmdText, rdn);
                        cmd.CommandType = CommandType.Text;
                        // docid is bound as a parameter rather than joined into the SQL text, and
                        // all three queries name it @docid, so one binding serves whichever query
                        // was chosen.
                        cmd.Parameters.AddWithValue("@docid", docidstr);
                        rdr = cmd.ExecuteReader();
                        // Only the first returned row is sent; with no match the response carries
                        // no attachment.
                        if (rdr.Read())
                        {
                            // Column 0 of each query is the stored file name, which goes straight
                            // into the attachment header.
                            Response.AddHeader("Content-Disposition", "attachment; filename=" + rdr[0].ToString());
                            Response.AppendHeader("Contenttype", "application/msword");
                            //如果你需要把文件储存为不同的类型，只需要更改AppendHeader("Contenttype", "application/vnd.ms-excel") 
                            //和 AppendHeader("Contenttype",  "application/audio")其中的参数
                            //这对应不同类型的文件 application/vnd.ms-excel是excel文件 
                            //application/audio是声音文件
                            Byte[] b1 = new byte[10 * 1024];
                            long startIndex = rdr.GetBytes(1, 0, null, 0, 0);   //指定起始字节位置   
                            long counter = 0;  //计数器   
                            long fileLength = 0;
                            // Chunked copy: for a 25,000-byte file, GetBytes returns 10240, then
                            // 10240, then 4520, and the loop stops at the first count under 10240.
                            // For exactly 20,480 bytes, the third read returns 0 and the final
                            // block is empty.
                            fileLength = rdr.GetBytes(1, counter, b1, 0, (int)10 * 1024);   //从指定位置开始输出到数据缓冲区dtBuffer，指定输出长度为BufferSize   
                            while (fileLength == 10 * 1024)
                            {
                                counter += fileLength;
                                Response.BinaryWrite(b1);  //以二进制形式输出到客户端   
                                Response.Flush();   //发送缓冲输出流   
                                fileLength = rdr.GetBytes(1, counter, b1, 0, (int)10 * 1024);   //从指定位置开始输出到数据缓冲区dtBuffer，指定输出长度为BufferSize   
                            }
                            // The last read's count sizes b2, so only the real leftover bytes are
                            // written rather than stale data left in b1 from the previous chunk.
                            Byte[] b2 = new byte[fileLength];
                            rdr.GetBytes(1, counter, b2, 0, (int)fileLength);
                            Response.BinaryWrite(b2);
                            Response.Flush();
                        }
                    }
                }
            }
            finally
            {
                // The reader is closed before its connection; rdr stays null when no query ran, so
                // the null check is needed.
                if (rdr != null)
                {
                    rdr.Close();
                }
                rdn.Close();
            }
        }
    }
}
