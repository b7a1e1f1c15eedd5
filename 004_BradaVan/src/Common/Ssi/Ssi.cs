using System;
using System.Collections.Generic;

namespace BradaVan.Common.Ssi
{
	/// <summary>An object that shows itself in the diagnostics (SSI) tree.</summary>
	public interface ISsiObject
	{
		Guid SsiObjectId { get; }
		string DisplayName { get; }
		void FillSsiNode(ISsiNode node);
	}

	/// <summary>A node of the diagnostics tree: live values, child sets and actions.</summary>
	public interface ISsiNode
	{
		void AddAttribute(string name, Func<object> value);
		void AddSet<TKey, TValue>(string name, SsiSetDictionary<TKey, TValue> set) where TValue : ISsiObject;
		void AddAction(string name, Action action);
	}

	/// <summary>A dictionary whose values are shown as child nodes in the diagnostics tree.</summary>
	public class SsiSetDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TValue : ISsiObject
	{
	}
}
