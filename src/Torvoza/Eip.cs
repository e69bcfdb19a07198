namespace Torvoza.Eip
{
	using System;
	using Torvoza.Common;
	using Torvoza.Controls;
	using Torvoza.Core;

	public static class AccessRightManager
	{
		/// <summary>
		/// Turns off each toolbar item that the AccessRight table does not grant the user under
		/// <paramref name="rightKey"/>.
		/// </summary>
		public static void SetAccessRight(ToolbarManager toolbar, string rightKey)
		{
			System.Data.DataTable granted = DataAccess.Query(
				"SELECT ToolbarItem FROM AccessRight WHERE UserID = @p0 AND RightKey = @p1", GlobalObject.UserID, rightKey);
			foreach (ToolbarItems item in Enum.GetValues(typeof(ToolbarItems)))
			{
				if (granted.Select("ToolbarItem = '" + item + "'").Length == 0)
					toolbar.DenyItem(item);
			}
		}
	}
}
