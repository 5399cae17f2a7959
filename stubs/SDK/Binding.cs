// Stand-in for the adcrops app-list ad plugin (Binding): a plain stand-in that prints the call (ads are not rebuilt).
using System;

public static class Binding
{
	public static void ChkAppListView() { Console.WriteLine("[Binding] ChkAppListView"); }
}
