/*
 * Declares the kinds of data a bus telegram can carry, constants for groups and priorities,
 * editor-wide shared state, and delegate types for callbacks between parts of the designer. The
 * static fields of commonDefs are plain mutable globals. They are null, or false for
 * ets_node_changed, until some code assigns them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using commComponents.Calculator;
using commComponents;
using UndoMethods;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;



namespace commComponents
{
	/// <summary>
	/// Every member has an explicit number, so reordering the members keeps their values. The next
	/// free number is 22.
	/// </summary>
	[Serializable]
	public enum KNXTelegramType
	{
		Bit = 0,
		TwoBit = 1,
		FourBit = 2,
		Charset = 3,
		ByteUnsigned = 4,
		ByteSigned = 5,
		WordUnsigned = 6,
		WordSigned = 7,
		WordFloat = 8,
		time = 9,
		date = 10,
		DoubleWordUnsigned = 11,
		DoubleWordSigned = 12,
		DoubleWordFloat = 13,             
		Access = 14,
		String = 15,
		TP_UART_TYPE = 16,
		time_without_day = 17,
        _3byteRGB = 18,
        _6Bytes_DPT229 = 19,
        _8bytesUnsignedInt = 20,
        _6Bytes_DPT251 = 21,
    }

	public static class commonDefs
	{
		/// <summary>
		/// Several constants share a value: SYSTEM_GROUP, SYSTEM_PRIORITY and SCENE_PRIORITY are
		/// all zero.
		/// </summary>
		public const int SYSTEM_GROUP = 0;
		public const int SYSTEM_PRIORITY = 0;
		public const int INT_SERVICES_GROUP = 2;
		public const int SCENE_PRIORITY = 0;
		public const int RGB_PRIORITY = 5;
		public const int EMAIL_PRIORITY = 30;
		public const int PRESENCE_SIM_PRIORITY = 200;
		public const int MULTIMEDIA_GROUP = 20;
		public const int IRTRANS_PRIORITY = 50;

		/// <summary>
		/// Shared by every part of the designer that reads them, with no locking and no change
		/// notification.
		/// </summary>
		public static TreeNode ets_node;
		public static ETS ets_editor;
		public static bool ets_node_changed;
		public static ImageSelector image_selector;
		public static FontSelector font_selector;
		public static string last_selected_group;
		public static Form main_form;
		public static ExpressionEditor expression_editor;
		public static PrivilegesObj privileges;
		public static Dictionary<string, GenericCommandDesc> commandDescs;
	}

	/// <summary>
	/// Takes a function name and a variable argument list, and returns an untyped object that the
	/// caller must cast.
	/// </summary>
	public delegate object d_Call(string functionName, params object[] arguments);
	public delegate List<object> d_CheckRestrictedObjects(object groupUser);
	public delegate void d_Refresh();
	public delegate List<GenericCommandDesc> d_searchCommandDescs(bool sys);
	public delegate List<object> d_searchObjByType(Type type, bool sys);
	public delegate List<GenericStatusDesc> d_searchStatusDescs(bool sys);
	/// <summary>
	/// Returns whether the name is accepted, and can also pass an index back through res_index.
	/// </summary>
	public delegate bool d_validateNewFile(string file_name, ref int res_index);
}
