/*
 * Holds one ZL_SUser row. SqlHelper fills each public field from the same-named column and turns
 * each field into a same-named @parameter for B_SUser.
 */
namespace ZoomLa.Model
{
    using System;

    /// <summary>机动车所有人 (ZL_SUser), 字段名即列名</summary>
    public class M_SUser
    {
        /// <summary>
        /// su_id is set only when a row is loaded, because the insert and update column list leaves
        /// it out.
        /// </summary>
        public int su_id;
        public string Uname;
        public string IDnum;
        public int IDType;
        public string VinNum;
        public int Invoice;
        public DateTime InvoiceTime;
        public int jinkou;
        public string LivingNum;
        public string tel;
        public string motel;
        public string adress;
        public string adressgo;
        public string postcode;
        public DateTime addtime;
        public DateTime endtime;
        public int SNID;
    }
}
