using System.Data;
using Npgsql;

namespace Cylaza.Mediware.CAS.Domain
{
    /// <summary>
    /// The store's reads for its prints and for the amount in words.
    /// </summary>
    public class PharmacyStoreBLL
    {
        /// <summary>
        /// The currency row: CURRANCY, the currency's name, and COINNOTATION, its coin's.
        /// </summary>
        public DataTable GetCurrency()
        {
            return StoreDatabase.Fill("SELECT currancy, coinnotation FROM currency");
        }

        /// <summary>
        /// The purchase order marking lines of a supplier at a store, ordered by outlet.
        /// </summary>
        public DataTable LoadpurchaseforPrint(string sucode, string counter)
        {
            return StoreDatabase.Fill(
                "SELECT s.suc_name, s.address1, s.address2, s.contact, m.ou_code, o.ouc_desc, i.itc_desc," +
                " m.orn_qoh, m.orn_phqoh, m.orn_manual, m.orn_free, m.pdn_rate" +
                " FROM order_marking m" +
                " JOIN supplier s ON s.suc_code = m.suc_code" +
                " JOIN outlet o ON o.ou_code = m.ou_code" +
                " JOIN item i ON i.itc_code = m.itc_code" +
                " WHERE m.suc_code = @sucode AND m.stc_code = @counter" +
                " ORDER BY m.ou_code, m.orn_id",
                new NpgsqlParameter("sucode", sucode), new NpgsqlParameter("counter", counter));
        }

        /// <summary>
        /// The lines of a damage entry at a store, in the order they were entered.
        /// </summary>
        public DataTable LoadDamageEntryforPrint(string slno, string counter)
        {
            return StoreDatabase.Fill(
                "SELECT st.stc_desc, d.dmd_date, c.mcc_alias, i.itc_desc, l.itc_batchno, l.itd_expdate," +
                " l.dan_qty, l.itn_prate, l.dan_amount" +
                " FROM damage_entry d" +
                " JOIN store st ON st.stc_code = d.stc_code" +
                " JOIN damage_line l ON l.stc_code = d.stc_code AND l.dmd_slno = d.dmd_slno" +
                " JOIN item i ON i.itc_code = l.itc_code" +
                " JOIN item_category c ON c.mcc_code = i.mcc_code" +
                " WHERE d.dmd_slno = @slno AND d.stc_code = @counter" +
                " ORDER BY l.dan_id",
                new NpgsqlParameter("slno", slno), new NpgsqlParameter("counter", counter));
        }
    }
}
