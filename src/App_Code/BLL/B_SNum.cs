/*
 * Reads and updates rows of the ZL_SNum number pool through SqlHelper, which binds each @name
 * parameter to the same-named public field of M_SNum.
 */
namespace ZoomLa.BLL
{
    using System.Data;
    using Mono.Data.Sqlite;
    using ZoomLa.Model;
    using ZoomLa.SQLDAL;

    /// <summary>号码池 (ZL_SNum)</summary>
    public class B_SNum
    {
        /// <summary>号码中任意位置与 LIKE 式样 (_ 代表一个字符) 相符的号码</summary>
        public DataTable LikeSelect_All(string Num)
        {
            // The input is wrapped in % on both sides, so a match may start anywhere in Num, and
            // the results come back in s_id order.
            return SqlHelper.ExecuteTable("select * from ZL_SNum where Num like @Num order by s_id", new SqliteParameter("@Num", "%" + Num + "%"));
        }

        public M_SNum GetSelect(int ID)
        {
            M_SNum model = new M_SNum();
            // If no row has this s_id, the model comes back with default field values, so s_id is
            // 0.
            SqlHelper.FillModel(model, "select * from ZL_SNum where s_id=@s_id", new SqliteParameter("@s_id", ID));
            return model;
        }

        public void GetUpdate(M_SNum model)
        {
            // GetParameters supplies one parameter per M_SNum field, but only SUserID, addtime and
            // endtime are written, and the row is picked by s_id.
            SqlHelper.ExecuteTable("update ZL_SNum set SUserID=@SUserID,addtime=@addtime,endtime=@endtime where s_id=@s_id", SqlHelper.GetParameters(model));
        }
    }
}
