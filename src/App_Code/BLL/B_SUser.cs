/*
 * Inserts, loads and updates ZL_SUser rows. Both the insert and the update build their SQL from
 * one shared column list, and SqlHelper fills every @name from the same-named public field of
 * M_SUser.
 */
namespace ZoomLa.BLL
{
    using System.Data;
    using System.Text.RegularExpressions;
    using Mono.Data.Sqlite;
    using ZoomLa.Common;
    using ZoomLa.Model;
    using ZoomLa.SQLDAL;

    /// <summary>机动车所有人 (ZL_SUser)</summary>
    public class B_SUser
    {
        /// <summary>
        /// su_id is left out of this list, so SQLite assigns it on insert and updates never change
        /// it. Each name also serves as the parameter name.
        /// </summary>
        private const string Fields = "Uname,IDnum,IDType,VinNum,Invoice,InvoiceTime,jinkou,LivingNum,tel,motel,adress,adressgo,postcode,addtime,endtime,SNID";

        /// <summary>登记车主, 返回新的 su_id</summary>
        public int GetInsert(M_SUser model)
        {
            // The Replace call turns "Uname,IDnum,..." into "Uname,@IDnum,...", and the leading @
            // completes the first name. The second statement runs on the same connection, so it
            // returns the rowid of this insert.
            DataTable dt = SqlHelper.ExecuteTable("insert into ZL_SUser(" + Fields + ") values(@" + Fields.Replace(",", ",@") + ");select last_insert_rowid()", SqlHelper.GetParameters(model));
            // CLng yields 0 if the returned id can't be parsed.
            return DataConverter.CLng(dt.Rows[0][0]);
        }

        public M_SUser GetSelect(int ID)
        {
            M_SUser model = new M_SUser();
            SqlHelper.FillModel(model, "select * from ZL_SUser where su_id=@su_id", new SqliteParameter("@su_id", ID));
            return model;
        }

        public void GetUpdate(M_SUser model)
        {
            // The regex rewrites each word in Fields as word=@word, so Uname becomes Uname=@Uname
            // and every listed column is overwritten from the model.
            SqlHelper.ExecuteTable("update ZL_SUser set " + Regex.Replace(Fields, @"\w+", "$0=@$0") + " where su_id=@su_id", SqlHelper.GetParameters(model));
        }
    }
}
