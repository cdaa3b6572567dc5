/*
 * Streams a stored file to the browser as a download. Page_Load calls doGetDocData, which finds
 * the Common_FileManage row whose FileId equals the docid query value. It sets an attachment
 * header from that row's FileName and writes the FileContent column in 10240-byte chunks, flushing
 * after each one.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace FineUIPro.Web.Common.FileManager
{
    public partial class Read : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            doGetDocData();
        }

        public void doGetDocData()
        {
            SqlDataReader dr = null;
            SqlConnection conn = new SqlConnection(BLL.Funs.ConnString);
            if (conn.State == ConnectionState.Closed) conn.Open();
            try
            {
                string docid = Request.QueryString["docid"];
                // Without a docid the query is skipped and no file bytes are written.
                if (!string.IsNullOrEmpty(docid))
                {
                    string strSql = "select FileName,FileContent from Common_FileManage where FileId=@FileId";
                    SqlCommand myCommand = new SqlCommand(strSql,conn);
                    myCommand.CommandType = CommandType.Text;
                    myCommand.Parameters.AddWithValue("@FileId", docid);

                    dr = myCommand.ExecuteReader();
                    // Only the first matching row is sent; if no row matches, no headers or bytes
                    // are added.
                    if (dr.Read())
                    {
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + dr["FileName"].ToString());
                        Response.AppendHeader("Contenttype", "application/msword");
                        byte[] byteStream = new byte[10240];
                        long size = dr.GetBytes(1, 0, null, 0, 0);
                        long readsize = 0;
                        long readlen = 0;
                        // Column 1 is FileContent, and each call copies up to 10240 bytes starting
                        // at offset readsize. For a 25000-byte file the reads return 10240, 10240
                        // and then 4520, so two full chunks are sent in the loop and the last 4520
                        // bytes are copied below from offset 20480.
                        readlen = dr.GetBytes(1, readsize, byteStream, 0, 10240);
                        while (readlen == 10240)
                        {
                            readsize += readlen;
                            Response.BinaryWrite(byteStream);
                            Response.Flush();
                            readlen = dr.GetBytes(1, readsize, byteStream, 0, 10240);
                        }
                        // The final read is partial, or 0 bytes when the length is a multiple of
                        // 10240, so a buffer of exactly readlen bytes is re-read and written
                        // rather than sending all of byteStream.
                        byte[] buff = new byte[readlen];
                        dr.GetBytes(1, readsize, buff, 0, (int)readlen);
                        Response.BinaryWrite(buff);
                        Response.Flush();
                    }
                }
            }
            finally
            {
                // The reader is closed before the connection, and this runs even if the query or a
                // write throws.
                if (dr != null) dr.Close();
                conn.Close();
            }
        }
    }
}
