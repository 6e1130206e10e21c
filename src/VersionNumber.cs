/*
 * Holds the version string and an environment suffix. BundleVersionCode packs them as major*10000
 * + minor*100 + revision, so "2.0.10" gives 20010. getVersion returns "v" + Number, a space, and
 * then ENV.
 */
using System;

public class VersionNumber
{
	public static string Number = "2.0.10";
	public static string ENV = string.Empty;
	
	public static int BundleVersionCode 
	{
		get {
			var version = Number.Split(new char[]{'.'});
			var major = Convert.ToInt32(version[0]);
			var minor = Convert.ToInt32(version[1]);
			var revision = Convert.ToInt32(version[2]);

			var result = major*10000;
			result += minor*100;
			result += revision;

			return result;
		}
	}

	public static string getVersion()
	{
		string result = "v" + Number;
		result += " " + ENV; 
		return result;
	}
}
