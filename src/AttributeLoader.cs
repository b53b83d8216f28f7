/*
 * Reads one custom attribute off each member of an enum, so each enum value can carry its own data
 * object. FromAllEnum walks the values in Enum.GetValues order and appends each member's attribute
 * to the caller's list, or null when a member has none.
 */
using System;
using System.Collections.Generic;

namespace MiniShooting.Game
{
	static class AttributeLoader
	{
		static TAtt FromEnum<TAtt, TEnum>(TEnum e)
			where TAtt : Attribute
			where TEnum : struct
		{
			Type enumType = e.GetType();
			if(enumType.IsEnum == false)
			{
				throw new ArgumentException();
			}
			return (TAtt)Attribute.GetCustomAttribute(enumType.GetField(e.ToString()), typeof(TAtt));
		}

		/// <summary>enum列挙の全ての要素の属性を取得</summary>
		public static void FromAllEnum<TAtt, TEnum>(List<TAtt> list)
			where TAtt : Attribute
			where TEnum : struct
		{
			foreach(TEnum obj in EnumHelper.GetValues<TEnum>())
			{
				list.Add(FromEnum<TAtt, TEnum>(obj));
			}
		}
	}

	static class EnumHelper
	{
		public static TEnum[] GetValues<TEnum>()
			where TEnum : struct
		{
			return (TEnum[])Enum.GetValues(typeof(TEnum));
		}
	}
}
