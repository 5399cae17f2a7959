// Stand-in for the SocialConnector sharing plugin: a plain stand-in that prints the post (sharing is not rebuilt).
using System;
using System.IO;

public static class SocialConnector
{
	public enum ServiceType { Twitter, Facebook }

	public static void PostMessage(ServiceType type, string text, string url, string imagePath)
	{
		Console.WriteLine("[SocialConnector] PostMessage " + type + " \"" + text.Replace("\n", "\\n") + "\" url=" + url
			+ " image=" + imagePath + (File.Exists(imagePath) ? " (exists)" : " (missing)"));
	}
}
