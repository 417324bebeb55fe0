/*
 * Holds one ZL_SNum row, copied field by field from same-named columns.
 */
namespace ZoomLa.Model
{
    using System;

    /// <summary>号码池中的号码 (ZL_SNum), 字段名即列名</summary>
    public class M_SNum
    {
        public int s_id;
        public int SUserID;
        public DateTime addtime;
        public DateTime endtime;
    }
}
