namespace Torvoza.Brineren.Agent
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using Torvoza.Core;

	/// <summary>
	/// 货品分成比例单：表头 KS2_Commission，货品行 KS2_CommissionGoods。
	/// </summary>
	public class KS2_Commission
	{
		private const string HeaderSelect =
			"SELECT CommissionID, Manual_ID, InputDate, EffectiveDate, ExpiryDate, Remark, UpdateDate, Operator FROM KS2_Commission";

		/// <summary>Table 0 the header, table 1 the goods rows; empty tables for an unknown id.</summary>
		public static DataSet SelectByID(string id)
		{
			DataSet ds = new DataSet();
			ds.Tables.Add(DataAccess.Query(HeaderSelect + " WHERE CommissionID = @p0", id));
			ds.Tables.Add(DataAccess.Query(
				"SELECT d.CommissionID, d.Goods_No, g.Goods_Name, d.CompanyPercentage, d.DeliveryPercentage"
				+ " FROM KS2_CommissionGoods d LEFT JOIN Goods g ON g.Goods_No = d.Goods_No WHERE d.CommissionID = @p0 ORDER BY d.rowid", id));
			return ds;
		}

		/// <summary>
		/// The headers that match the filter row of GoodsPercentageFilter.GetFilter: sheet number, manual
		/// number, a goods number on the sheet, and a date within its range; an empty field sets no condition.
		/// </summary>
		public static DataSet Find(DataSet filter)
		{
			DataRow f = filter.Tables[0].Rows[0];
			DataSet ds = new DataSet();
			ds.Tables.Add(DataAccess.Query(HeaderSelect
				+ " WHERE (@p0 = '' OR CommissionID = @p0) AND (@p1 = '' OR Manual_ID = @p1)"
				+ " AND (@p2 = '' OR CommissionID IN (SELECT CommissionID FROM KS2_CommissionGoods WHERE Goods_No = @p2))"
				+ " AND (@p3 IS NULL OR date(@p3) BETWEEN date(EffectiveDate) AND date(ExpiryDate)) ORDER BY CommissionID",
				f["CommissionID"], f["Manual_ID"], f["Goods_No"], f["ValidDate"]));
			return ds;
		}

		/// <summary>
		/// Inserts the sheet, or updates its header; either way its goods rows become those of table 1.
		/// </summary>
		public static void Save(DataSet ds, bool isEdit, string id, string userID)
		{
			DataRow h = ds.Tables[0].Rows[0];
			DateTime now = DateTime.Now;
			DataAccess.Execute(run =>
			{
				if (isEdit)
					run("UPDATE KS2_Commission SET Manual_ID = @p1, EffectiveDate = @p2, ExpiryDate = @p3, Remark = @p4, UpdateDate = @p5, Operator = @p6"
						+ " WHERE CommissionID = @p0", id, h["Manual_ID"], h["EffectiveDate"], h["ExpiryDate"], h["Remark"], now, userID);
				else
					run("INSERT INTO KS2_Commission (CommissionID, Manual_ID, InputDate, EffectiveDate, ExpiryDate, Remark, UpdateDate, Operator)"
						+ " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p2, @p6)", id, h["Manual_ID"], now, h["EffectiveDate"], h["ExpiryDate"], h["Remark"], userID);
				run("DELETE FROM KS2_CommissionGoods WHERE CommissionID = @p0", id);
				foreach (DataRow row in ds.Tables[1].Rows)
				{
					run("INSERT INTO KS2_CommissionGoods (CommissionID, Goods_No, CompanyPercentage, DeliveryPercentage) VALUES (@p0, @p1, @p2, @p3)",
						id, row["Goods_No"], row["CompanyPercentage"], row["DeliveryPercentage"]);
				}
			});
		}

		public static void DeleteByID(string id, string userID)
		{
			DataAccess.Execute(run =>
			{
				run("DELETE FROM KS2_CommissionGoods WHERE CommissionID = @p0", id);
				run("DELETE FROM KS2_Commission WHERE CommissionID = @p0", id);
			});
		}

		/// <summary>
		/// Table 0: the goods rows of other sheets that hold one of the goods numbers for a range that
		/// overlaps [<paramref name="from"/>, <paramref name="to"/>].
		/// </summary>
		public static DataSet VerificationGoodsNo(DataSet goods, string id, DateTime from, DateTime to)
		{
			List<object> values = new List<object> { id, from, to };
			List<string> names = new List<string>();
			foreach (DataRow row in goods.Tables[0].Rows)
			{
				names.Add("@p" + values.Count);
				values.Add(row["Goods_No"]);
			}
			DataSet ds = new DataSet();
			ds.Tables.Add(DataAccess.Query(
				"SELECT d.* FROM KS2_CommissionGoods d JOIN KS2_Commission h ON h.CommissionID = d.CommissionID"
				+ " WHERE d.CommissionID <> @p0 AND date(h.EffectiveDate) <= date(@p2) AND date(h.ExpiryDate) >= date(@p1)"
				+ " AND d.Goods_No IN (" + string.Join(", ", names) + ")", values.ToArray()));
			return ds;
		}
	}
}

namespace Torvoza.Fgs.Agent
{
	using System.Data;
	using Torvoza.Core;

	public class Goods
	{
		/// <summary>The <paramref name="fields"/> of the goods <paramref name="goodsNo"/>, under an extra condition if one is given.</summary>
		public static DataTable Select(string goodsNo, string condition, string fields)
		{
			return DataAccess.Query("SELECT " + fields + " FROM Goods WHERE Goods.Goods_No = @p0"
				+ (string.IsNullOrEmpty(condition) ? "" : " AND " + condition), goodsNo);
		}
	}
}
