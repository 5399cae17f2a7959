// Stand-in for the AppC Cloud billing SDK: a plain stand-in (billing is not rebuilt). Item counts are kept in
// memory; nothing is ever bought, OpenPurchaseView opens nothing, and an item never set reads 0.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppCCloud
{
	public enum API { Purchase }

	public class PurchaseService
	{
		/// <summary>Item counts by name, shared by every AppCCloud; cleared on EngineHost.Resetting.</summary>
		public static readonly Dictionary<string, int> Counts = new Dictionary<string, int>();

		static PurchaseService() { EngineHost.Resetting += Counts.Clear; }

		public void SetItemCount(string name, int count)
		{
			Counts[name] = count;
			Console.WriteLine("[AppCCloud] SetItemCount " + name + " " + count);
		}

		public void AddItemCount(string name, int count)
		{
			Counts[name] = GetCount(name) + count;
			Console.WriteLine("[AppCCloud] AddItemCount " + name + " " + count + " -> " + Counts[name]);
		}

		public int GetItemCount(string name)
		{
			Console.WriteLine("[AppCCloud] GetItemCount " + name + " = " + GetCount(name));
			return GetCount(name);
		}

		public void OpenPurchaseView() { Console.WriteLine("[AppCCloud] OpenPurchaseView"); }

		static int GetCount(string name) { return Counts.TryGetValue(name, out int n) ? n : 0; }
	}

	public readonly PurchaseService Purchase = new PurchaseService();

	public AppCCloud SetMK_iOS(string mediaKey)
	{
		Console.WriteLine("[AppCCloud] SetMK_iOS " + mediaKey);
		return this;
	}

	public AppCCloud On(API api)
	{
		Console.WriteLine("[AppCCloud] On " + api);
		return this;
	}

	public AppCCloud Start()
	{
		Console.WriteLine("[AppCCloud] Start");
		return this;
	}
}
