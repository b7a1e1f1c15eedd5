using System;
using System.Collections;
using System.Runtime.Serialization;

namespace BradaVan.Global.DBAccess
{
	/// <summary>	
	/// In Visual Studio's web tests the runtime of the browser
	/// replacement causes it to have a security exception when attempting
	/// to access the Hashtable via IDictionairyEnumerator. This custom collection
	/// class suffers from the same problem but avoids the problem somehow.
	///
	/// I also inheret from IDictionary which gives me all the get/setindexer methods
	/// like using Hashtable without all the junk.
	/// </summary>
	[Serializable()]
	public class Parameters:DictionaryBase,ISerializable
	{
		/// <summary>
		/// Starts empty; keys are compared as objects by the underlying DictionaryBase table.
		/// </summary>
		public Parameters()
		{
			
		}

		//protected constructor to support remoteing and (de|se)rialization
		//http://www.ddj.com/architect/184404812
		protected Parameters(SerializationInfo info, StreamingContext context) 
		{
			//create enumerator for our name/value pair entries
			SerializationInfoEnumerator entries = info.GetEnumerator();

			//loop until we've gone through each entry item
			while (entries.MoveNext())
			{
				//get the current enum'ed item
				SerializationEntry item=entries.Current;

				//add it into our set of values
				Add(item.Name.ToString(),item.Value);
			}
		}


		/// <summary>Get the value of a parameter.</summary>
		public object this[string key]
		{
			// Reading a missing key returns null rather than throwing, so null can mean absent or
			// a stored null.
			get {return Dictionary[key];}
			set {Dictionary[key]=value;}
		}


		/// <summary>Return collection of Parameter Keys.</summary>
		public ICollection Keys{get{return Dictionary.Keys;}}

		/// <summary>
		/// Return collection of Parameter Values
		/// </summary>
		public ICollection Values
		{
			get{return Dictionary.Values;}
		}


		/// <summary>
		/// Basically just a convience method;
		/// just an alternative for doing a ".Add(key,value) would do, essentially a shortcut;
		/// so you can use this or .Add() what ever, it's the same.
		/// </summary>
		/// <param name="key">The Name/Key of the parameter to add</param>
		/// <param name="value">The Value of the new Parameter to add</param>
		public void Add(string key, object value)
		{
			// Trimming is on by default, so " abc " is stored as "abc".
			Add(key,value,true);
		}


		/// <summary>
		/// Standard IDictionary Add with a little convience of trimming strings;
		/// this has been in the DataAccess.Param() and it not the first time
		/// I've hit the problem of trying to pass string parameters to sql
		/// you tend to want to prevent whitespace from appearing as the first/last
		/// chars in a string (trailing spaces anyway when you think about it-
		/// our data seems especially prone to do stuff like that.)
		/// this addresses the issue independenty while giving you the option of
		/// not trimming strings if you want.
		/// </summary>
		/// <param name="key">The new parameter name to add</param>
		/// <param name="value">The new parameter value to add</param>
		/// <param name="trim">To trim or not to trim.</param>
		public void Add(string key, object value, bool trim)
		{
			// Only string values are trimmed. Non-string values, including null, are stored as
			// given. A duplicate key throws ArgumentException.
			if(value is string && trim)
				Dictionary.Add(key,value.ToString().Trim());
			else
				Dictionary.Add(key,value);
		}


		/// <summary>
		/// Adds a set of Parameters in the argument to this set of parameters
		/// sort of like a union.
		/// </summary>
		/// <param name="parms">A set of Parameters we want to merge into this instance.</param>
		public void Appand(Parameters parms)
		{
			// Values are copied as they are, with no trimming. A key already present in this
			// instance throws partway through, leaving the earlier keys added.
			IDictionaryEnumerator enumerator = parms.GetEnumerator();

			//I am enumerater either IDictionary just key/value pairs but they are
			//different key/values types, for some reason various things work with
			//DictionaryEntry in easy ways but not others.
			//so now we're effectively handling this type by type -
			//rather just putting the pair together and going with
			//the version of Add() handling those types that we like so much
			while(enumerator.MoveNext())
				Dictionary.Add(enumerator.Key,enumerator.Value); 
		}


		/// <summary>
		/// Determine if this Parameters contains the one you're looking for
		/// </summary>
		/// <param name="key">name of the parameter you're looking for</param>
		/// <returns></returns>
		public bool Contains(string key)
		{
			return Dictionary.Contains(key);
		}


		/// <summary>
		/// Removing a key that is not present does nothing.
		/// </summary>
		public void Remove(string key)
		{
			Dictionary.Remove(key);
		}


		/// <summary>
		/// This method is called by the serializer which presumably will throw it away again
		/// when we're done.  I am forcing the serializer to use the IDictionaryEnumerator because,
		/// although it is so much more hassle, when executing within the context of the 
		/// Internet Explorer in Visual Studio web tests, I get a continued exception trying to use it
		/// via the two foreach loops of enumerating and cherry picking of the key/value's I like.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Each key is written by its ToString text, so two keys with the same text make
			// AddValue throw. The deserializing constructor reads the entries back through Add,
			// which trims string values.
			IDictionaryEnumerator enumerator = GetEnumerator();

			//loop through the enumerator.
			while(enumerator.MoveNext())
				//note we have to specify the enumerator.Key.ToString which supports the
				//object indexer which we need - to actually get at the key.
				info.AddValue(enumerator.Key.ToString(),enumerator.Value); 

		}
	}
}
