/*
 * Static helpers that wrap an integer into a range, return this library's directory (computed once
 * and cached), and convert between strings, ASCII bytes and Base64.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;


namespace ElleRa.Utils.Misc
{
	public static class Misc
	{
		static string assemblyDirectory=null;

		/// <summary>
		/// Wraps number into 0..module-1 by repeated addition or subtraction, so for example (-7,
		/// 5) gives 3 and (12, 5) gives 2; module must be positive.
		/// </summary>
		public static int IntModule(int number, int module)
		{
			while(number < 0)
				number += module;
			while(number >= module)
				number -= module;
			return number;
		}

		public static string AssemblyDirectory
		{
			get
			{
				if(assemblyDirectory == null)
					assemblyDirectory = getAssemblyDirectory();
				return assemblyDirectory;
			}
		}

		private static string getAssemblyDirectory()
		{
			// The calling assembly here is this library itself, since the property getter calls
			// this method.
			// The trailing separator lets callers append a file name directly.
			return Path.GetDirectoryName(
				Assembly.GetCallingAssembly().Location) + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// ASCII encoding turns each character outside 0..127 into '?', so such text does not
		/// round-trip.
		/// </summary>
		public static byte[] StrToByteArray(string str)
		{
			return new System.Text.ASCIIEncoding().GetBytes(str);
		}

		public static string ByteArrayToStr(byte[] info)
		{
			return new System.Text.ASCIIEncoding().GetString(info, 0, info.Length);
		}

		/// <summary>
		/// The decoded bytes are read as ASCII text.
		/// </summary>
		public static string Base64Decode(string str)
		{
			return ByteArrayToStr(System.Convert.FromBase64String(str));
		}

		public static string Base64Encode(byte[] info)
		{
			return System.Convert.ToBase64String(info);
		}

		public static string Base64Encode(string str)
		{
			return System.Convert.ToBase64String(StrToByteArray(str));
		}
	}
}
