using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

public static class Utility
{
	public static string CreateMD5Hash(string input)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
	}// CreateMD5Hash
	
	public static string NumberFormat(double number)
	{
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}// NumberFormat
}// class Utility
