/*
 * Edits one Sys_DataInTemp row with 36 string columns, chosen by an id passed in the request. The
 * save either writes the changes to that row alone or, when the check box is ticked, to every row
 * of the current user in the current project. Page_Load reads the id once, keeps it in view state,
 * and fills the boxes and the message area from the row. btnSave_Click loads the same row again on
 * postback and compares each box against it. Both handlers go through GetCurrentUserDataInTemp, so
 * a row that belongs to another user or project is neither shown nor saved. After a save, the page
 * shows a success notice, closes its dialog and refreshes the page that opened it.
 */
using BLL;
using FineUIPro.Web;
using System;
using System.Linq;

namespace FineUIPro.Web.WeldingProcess.DataIn
{
    public partial class DataInEdit : PageBase
    {
        /// <summary>
        /// Id of the row being edited. It is kept in ViewState because the request parameter is
        /// read only on the first request, so the save postback depends on this value surviving the
        /// round trip.
        /// </summary>
        public string TempId
        {
            get
            {
                // The cast yields null when the key was never set, for example when the first
                // request carried no TempId.
                return (string)ViewState["TempId"];
            }
            set
            {
                ViewState["TempId"] = value;
            }
        }
        /// <summary>
        /// Binding runs on the first request only. On a postback, rebinding here would overwrite
        /// the user's edits before btnSave_Click reads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {

                // Request.Params looks in the query string, form, cookies and server variables. A
                // missing key leaves TempId null.
                TempId = Request.Params["TempId"];

                // Uses the same ownership check as the save. A null result leaves every box at its
                // markup default.
                var getDataInTemp = GetCurrentUserDataInTemp();
                if (getDataInTemp != null)
                {

                    // Each box pairs one-to-one with the column of the same number. btnSave_Click
                    // relies on the same pairing when it compares values and writes them back.
                    this.txtValue1.Text = getDataInTemp.Value1;
                    this.txtValue2.Text = getDataInTemp.Value2;
                    this.txtValue3.Text = getDataInTemp.Value3;
                    this.txtValue4.Text = getDataInTemp.Value4;
                    this.txtValue5.Text = getDataInTemp.Value5;
                    this.txtValue6.Text = getDataInTemp.Value6;
                    this.txtValue7.Text = getDataInTemp.Value7;
                    this.txtValue8.Text = getDataInTemp.Value8;
                    this.txtValue9.Text = getDataInTemp.Value9;
                    this.txtValue10.Text = getDataInTemp.Value10;
                    this.txtValue11.Text = getDataInTemp.Value11;
                    this.txtValue12.Text = getDataInTemp.Value12;
                    this.txtValue13.Text = getDataInTemp.Value13;
                    this.txtValue14.Text = getDataInTemp.Value14;
                    // txtValue15, and later txtValue21 to txtValue23, are NumberBox controls. They
                    // are still filled and read through Text, so their columns hold the string
                    // form like the rest.
                    this.txtValue15.Text = getDataInTemp.Value15;
                    this.txtValue16.Text = getDataInTemp.Value16;
                    this.txtValue17.Text = getDataInTemp.Value17;
                    this.txtValue18.Text = getDataInTemp.Value18;
                    this.txtValue19.Text = getDataInTemp.Value19;
                    this.txtValue20.Text = getDataInTemp.Value20;
                    this.txtValue21.Text = getDataInTemp.Value21;
                    this.txtValue22.Text = getDataInTemp.Value22;
                    this.txtValue23.Text = getDataInTemp.Value23;
                    this.txtValue24.Text = getDataInTemp.Value24;
                    this.txtValue25.Text = getDataInTemp.Value25;
                    this.txtValue26.Text = getDataInTemp.Value26;
                    this.txtValue27.Text = getDataInTemp.Value27;
                    this.txtValue28.Text = getDataInTemp.Value28;
                    this.txtValue29.Text = getDataInTemp.Value29;
                    this.txtValue30.Text = getDataInTemp.Value30;
                    this.txtValue31.Text = getDataInTemp.Value31;
                    this.txtValue32.Text = getDataInTemp.Value32;
                    this.txtValue33.Text = getDataInTemp.Value33;
                    this.txtValue34.Text = getDataInTemp.Value34;
                    this.txtValue35.Text = getDataInTemp.Value35;
                    this.txtValue36.Text = getDataInTemp.Value36;

                    // lbErrCout is a TextArea showing the row's ToopValue as stored. Nothing on
                    // this page reads that box back.
                    this.lbErrCout.Text = getDataInTemp.ToopValue;
                }
            }
        }

        /// <summary>
        /// Loads the row for TempId and returns it only when its ProjectId equals the login project
        /// and its UserId equals the current user. Otherwise it returns null, including when no row
        /// is found. Both the first load and the save call it, so the save compares against a
        /// freshly loaded copy.
        /// </summary>
        private Model.Sys_DataInTemp GetCurrentUserDataInTemp()
        {
            var getDataInTemp = DataInTempService.GetDataInTempByTempId(TempId);
            // The null test comes first so that the ownership comparisons never touch a missing
            // row.
            if (getDataInTemp != null && getDataInTemp.ProjectId == CurrUser.LoginProjectId && getDataInTemp.UserId == CurrUser.UserId)
            {
                return getDataInTemp;
            }
            return null;
        }

        /// <summary>
        /// Saves in one of two ways, chosen by ckAll. The bulk way replaces each changed column on
        /// every matching row of the same user and project. The single-row way builds an update
        /// from all 36 boxes. The before-values always come from the stored row.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            var getDataInTemp = GetCurrentUserDataInTemp();
            // Returns without any notice when the row is missing or owned by someone else, so the
            // dialog stays open.
            if (getDataInTemp == null)
            {
                return;
            }
            if (this.ckAll.Checked)
            {
                // A deferred query over the current user's rows in the login project. Each
                // column's Where below builds on it and runs its own database query, so the filter
                // for one column is not narrowed by edits already made to an earlier column.
                var res = Funs.DB.Sys_DataInTemp.Where(x=>x.ProjectId==CurrUser.LoginProjectId && x.UserId==CurrUser.UserId);
                // A column counts as changed when its stored value differs from the trimmed box
                // text. Example: a stored null and an empty box compare as null != "", so this
                // block runs and every matching row with a null Value1 is set to the empty string.
                if (getDataInTemp.Value1 != this.txtValue1.Text.Trim())
                {
                    // Matches rows whose Value1 equals the edited row's old value. The second
                    // clause lets a null old value match rows whose column is also null. The
                    // edited row matches itself, so it is updated too. Example: old "A", box "B":
                    // every row of this user and project with Value1 "A" becomes "B", and a row
                    // with "C" is untouched.
                    var getDataInTemps = res.Where(x => x.Value1 == getDataInTemp.Value1 || (x.Value1 == null && getDataInTemp.Value1== null));
                    // getDataInTemps is a query object, not a result, so this test passes even
                    // when nothing matches. In that case the foreach runs zero times.
                    if (getDataInTemps != null)
                    {
                        // Rows are chosen per column. A row that shares Value1 with the edited row
                        // but not Value2 gets only Value1 replaced.
                        foreach (var item in getDataInTemps)
                        {
                            item.Value1 = this.txtValue1.Text.Trim();
                            // SubmitChanges runs once per row inside the loop, so each row is
                            // committed as it is changed. If one submit throws, rows already
                            // handled stay updated and later ones are not.
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                // Value2 follows the same pattern, and each block up to Value36 repeats it with
                // only the column number changed. Any change to the matching or trimming rule has
                // to be made in all 36 blocks.
                if (getDataInTemp.Value2 != this.txtValue2.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value2 == getDataInTemp.Value2 || (x.Value2 == null && getDataInTemp.Value2 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value2 = this.txtValue2.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                // A column whose box text equals the stored value is skipped entirely, so no query
                // runs for it.
                if (getDataInTemp.Value3 != this.txtValue3.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value3 == getDataInTemp.Value3 || (x.Value3 == null && getDataInTemp.Value3 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value3 = this.txtValue3.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value4 != this.txtValue4.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value4 == getDataInTemp.Value4 || (x.Value4 == null && getDataInTemp.Value4 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value4 = this.txtValue4.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value5 != this.txtValue5.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value5 == getDataInTemp.Value5 || (x.Value5 == null && getDataInTemp.Value5 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value5 = this.txtValue5.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value6 != this.txtValue6.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value6 == getDataInTemp.Value6 || (x.Value6 == null && getDataInTemp.Value6 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value6 = this.txtValue6.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value7 != this.txtValue7.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value7 == getDataInTemp.Value7 || (x.Value7 == null && getDataInTemp.Value7 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value7 = this.txtValue7.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value8 != this.txtValue8.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value8 == getDataInTemp.Value8 || (x.Value8 == null && getDataInTemp.Value8 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value8 = this.txtValue8.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value9 != this.txtValue9.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value9 == getDataInTemp.Value9 || (x.Value9 == null && getDataInTemp.Value9 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value9 = this.txtValue9.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value10 != this.txtValue10.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value10 == getDataInTemp.Value10 || (x.Value10 == null && getDataInTemp.Value10 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value10 = this.txtValue10.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value11 != this.txtValue11.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value11 == getDataInTemp.Value11 || (x.Value11 == null && getDataInTemp.Value11 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value11 = this.txtValue11.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value12 != this.txtValue12.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value12 == getDataInTemp.Value12 || (x.Value12 == null && getDataInTemp.Value12 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value12 = this.txtValue12.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value13 != this.txtValue13.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value13 == getDataInTemp.Value13 || (x.Value13 == null && getDataInTemp.Value13 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value13 = this.txtValue13.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value14 != this.txtValue14.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value14 == getDataInTemp.Value14 || (x.Value14 == null && getDataInTemp.Value14 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value14 = this.txtValue14.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                // Value15 comes from a NumberBox but is compared as an exact string, so any
                // difference in how the number is written counts as a change and is pushed to
                // every matching row.
                if (getDataInTemp.Value15 != this.txtValue15.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value15 == getDataInTemp.Value15 || (x.Value15 == null && getDataInTemp.Value15 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value15 = this.txtValue15.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value16 != this.txtValue16.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value16 == getDataInTemp.Value16 || (x.Value16 == null && getDataInTemp.Value16 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value16 = this.txtValue16.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value17 != this.txtValue17.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value17 == getDataInTemp.Value17 || (x.Value17 == null && getDataInTemp.Value17 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value17 = this.txtValue17.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value18 != this.txtValue18.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value18 == getDataInTemp.Value18 || (x.Value18 == null && getDataInTemp.Value18 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value18 = this.txtValue18.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value19 != this.txtValue19.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value19 == getDataInTemp.Value19 || (x.Value19 == null && getDataInTemp.Value19 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value19 = this.txtValue19.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value20 != this.txtValue20.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value20 == getDataInTemp.Value20 || (x.Value20 == null && getDataInTemp.Value20 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value20 = this.txtValue20.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                // Value21 to Value23 are also NumberBox fields and follow the same string
                // comparison as Value15.
                if (getDataInTemp.Value21 != this.txtValue21.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value21 == getDataInTemp.Value21 || (x.Value21 == null && getDataInTemp.Value21 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value21 = this.txtValue21.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value22 != this.txtValue22.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value22 == getDataInTemp.Value22 || (x.Value22 == null && getDataInTemp.Value22 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value22 = this.txtValue22.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value23 != this.txtValue23.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value23 == getDataInTemp.Value23 || (x.Value23 == null && getDataInTemp.Value23 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value23 = this.txtValue23.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value24 != this.txtValue24.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value24 == getDataInTemp.Value24 || (x.Value24 == null && getDataInTemp.Value24 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value24 = this.txtValue24.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value25 != this.txtValue25.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value25 == getDataInTemp.Value25 || (x.Value25 == null && getDataInTemp.Value25 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value25 = this.txtValue25.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value26 != this.txtValue26.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value26 == getDataInTemp.Value26 || (x.Value26 == null && getDataInTemp.Value26 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value26 = this.txtValue26.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value27 != this.txtValue27.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value27 == getDataInTemp.Value27 || (x.Value27 == null && getDataInTemp.Value27 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value27 = this.txtValue27.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value28 != this.txtValue28.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value28 == getDataInTemp.Value28 || (x.Value28 == null && getDataInTemp.Value28 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value28 = this.txtValue28.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value29 != this.txtValue29.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value29 == getDataInTemp.Value29 || (x.Value29 == null && getDataInTemp.Value29 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value29 = this.txtValue29.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value30 != this.txtValue30.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value30 == getDataInTemp.Value30 || (x.Value30 == null && getDataInTemp.Value30 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value30 = this.txtValue30.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value31 != this.txtValue31.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value31 == getDataInTemp.Value31 || (x.Value31 == null && getDataInTemp.Value31 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value31 = this.txtValue31.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value32 != this.txtValue32.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value32 == getDataInTemp.Value32 || (x.Value32 == null && getDataInTemp.Value32 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value32 = this.txtValue32.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value33 != this.txtValue33.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value33 == getDataInTemp.Value33 || (x.Value33 == null && getDataInTemp.Value33 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value33 = this.txtValue33.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value34 != this.txtValue34.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value34 == getDataInTemp.Value34 || (x.Value34 == null && getDataInTemp.Value34 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value34 = this.txtValue34.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                if (getDataInTemp.Value35 != this.txtValue35.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value35 == getDataInTemp.Value35 || (x.Value35 == null && getDataInTemp.Value35 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value35 = this.txtValue35.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }

                // This is the last column. The bulk path then ends without touching ToopValue,
                // Time or TempId on any row, unlike the single-row path below.
                if (getDataInTemp.Value36 != this.txtValue36.Text.Trim())
                {
                    var getDataInTemps = res.Where(x => x.Value36 == getDataInTemp.Value36 || (x.Value36 == null && getDataInTemp.Value36 == null));
                    if (getDataInTemps != null)
                    {
                        foreach (var item in getDataInTemps)
                        {
                            item.Value36 = this.txtValue36.Text.Trim();
                            Funs.DB.SubmitChanges();
                        }
                    }
                }
            }
            else
            {
                // The single-row path builds a fresh entity instead of editing the loaded one. It
                // carries the owner ids, a new Time and all 36 trimmed box values, whether or not
                // they changed.
                Model.Sys_DataInTemp newDataInTemp = new Model.Sys_DataInTemp();
                // ProjectId and UserId come from the session user rather than from the loaded row.
                // GetCurrentUserDataInTemp has already checked that the two are equal.
                newDataInTemp.ProjectId = CurrUser.LoginProjectId;
                newDataInTemp.UserId = CurrUser.UserId;
                // Stamped with the server's local clock on every single-row save.
                newDataInTemp.Time = DateTime.Now;
                // Trim removes surrounding whitespace, so a box holding only spaces is saved as
                // the empty string.
                newDataInTemp.Value1 = this.txtValue1.Text.Trim();
                newDataInTemp.Value2 = this.txtValue2.Text.Trim();
                newDataInTemp.Value3 = this.txtValue3.Text.Trim();
                newDataInTemp.Value4 = this.txtValue4.Text.Trim();
                newDataInTemp.Value5 = this.txtValue5.Text.Trim();
                newDataInTemp.Value6 = this.txtValue6.Text.Trim();
                newDataInTemp.Value7 = this.txtValue7.Text.Trim();
                newDataInTemp.Value8 = this.txtValue8.Text.Trim();
                newDataInTemp.Value9 = this.txtValue9.Text.Trim();
                newDataInTemp.Value10 = this.txtValue10.Text.Trim();
                newDataInTemp.Value11 = this.txtValue11.Text.Trim();
                newDataInTemp.Value12 = this.txtValue12.Text.Trim();
                newDataInTemp.Value13 = this.txtValue13.Text.Trim();
                newDataInTemp.Value14 = this.txtValue14.Text.Trim();
                newDataInTemp.Value15 = this.txtValue15.Text.Trim();
                newDataInTemp.Value16 = this.txtValue16.Text.Trim();
                newDataInTemp.Value17 = this.txtValue17.Text.Trim();
                newDataInTemp.Value18 = this.txtValue18.Text.Trim();
                newDataInTemp.Value19 = this.txtValue19.Text.Trim();
                newDataInTemp.Value20 = this.txtValue20.Text.Trim();
                newDataInTemp.Value21 = this.txtValue21.Text.Trim();
                newDataInTemp.Value22 = this.txtValue22.Text.Trim();
                newDataInTemp.Value23 = this.txtValue23.Text.Trim();
                newDataInTemp.Value24 = this.txtValue24.Text.Trim();
                newDataInTemp.Value25 = this.txtValue25.Text.Trim();
                newDataInTemp.Value26 = this.txtValue26.Text.Trim();
                newDataInTemp.Value27 = this.txtValue27.Text.Trim();
                newDataInTemp.Value28 = this.txtValue28.Text.Trim();
                newDataInTemp.Value29 = this.txtValue29.Text.Trim();
                newDataInTemp.Value30 = this.txtValue30.Text.Trim();
                newDataInTemp.Value31 = this.txtValue31.Text.Trim();
                newDataInTemp.Value32 = this.txtValue32.Text.Trim();
                newDataInTemp.Value33 = this.txtValue33.Text.Trim();
                newDataInTemp.Value34 = this.txtValue34.Text.Trim();
                newDataInTemp.Value35 = this.txtValue35.Text.Trim();
                newDataInTemp.Value36 = this.txtValue36.Text.Trim();

                // The entity reaches UpdateDataInTemp only when TempId has a value. With a null or
                // empty id nothing is written, yet the success notice below still runs.
                if (!string.IsNullOrEmpty(TempId))
                {
                    newDataInTemp.TempId = TempId;
                    // ToopValue is passed as null with this update, whereas the bulk path leaves
                    // it unchanged.
                    newDataInTemp.ToopValue = null;
                    BLL.DataInTempService.UpdateDataInTemp(newDataInTemp);
                }
            }
            // Both save paths reach this line. The notice text comes from the localized
            // SaveSuccessfully resource.
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hides the dialog window that hosts this page and refreshes the page that opened it,
            // so the parent shows the saved values.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
    }
}
