// Stand-in for the DeltaDNA analytics and engage SDK: events are kept in order and printed,
// nothing is sent. The engage server is not rebuilt: a popup is prepared only for a decision
// point that a test's own call has given an image message.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeltaDNA
{
	public class Singleton<T> where T : class, new()
	{
		static T instance;

		public static T Instance
		{
			get { return instance ??= new T (); }
		}
	}

	public class Settings
	{
		public bool DebugMode;
	}

	public class SDK : Singleton<SDK>
	{
		public const string AUTO_GENERATED_USER_ID = null;

		public Settings Settings = new Settings ();
		public string ClientVersion;
		public bool started;
		public readonly List<(string name, Dictionary<string, object> parameters)> events = new List<(string, Dictionary<string, object>)> ();
		public readonly HashSet<string> imageMessages = new HashSet<string> ();
		public readonly List<Messaging.Popup> prepared = new List<Messaging.Popup> ();

		public void StartSDK (string envKey, string collectURL, string engageURL, string userID)
		{
			started = true;
			Debug.Log ("DeltaDNA started " + ClientVersion);
		}

		public void RecordEvent (string eventName)
		{
			RecordEvent (eventName, new EventBuilder ());
		}

		public void RecordEvent (string eventName, EventBuilder eventParams)
		{
			events.Add ((eventName, eventParams.parameters));
			Debug.Log ("DeltaDNA event " + eventName + " " + string.Join (", ", eventParams.parameters));
		}

		/// <summary>
		/// In this stub engageParams and callback are ignored and no server is asked, so the
		/// callback never runs; the SDK hands it the engage response.
		/// </summary>
		public void RequestImageMessage (string decisionPoint, Dictionary<string, object> engageParams, Messaging.IPopup popup, Action<Dictionary<string, object>> callback)
		{
			if (imageMessages.Contains (decisionPoint))
			{
				prepared.Add ((Messaging.Popup)popup);
				((Messaging.Popup)popup).Prepare ();
			}
		}
	}

	public class EventBuilder
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public EventBuilder AddParam (string key, object value)
		{
			parameters[key] = value;
			return this;
		}
	}

	public class ProductBuilder
	{
		readonly List<string> products = new List<string> ();

		public ProductBuilder AddItem (string name, string type, int amount)
		{
			products.Add (name + " " + type + " " + amount);
			return this;
		}

		public ProductBuilder AddRealCurrency (string currencyType, int amount)
		{
			products.Add (currencyType + " " + amount);
			return this;
		}

		public override string ToString ()
		{
			return string.Join (", ", products);
		}
	}
}

namespace DeltaDNA.Messaging
{
	public class PopupEventArgs : EventArgs
	{
		public string ActionType;
		public string ActionValue;
	}

	public interface IPopup
	{
		event EventHandler AfterPrepare;
		event EventHandler<PopupEventArgs> Dismiss;
		event EventHandler<PopupEventArgs> Action;
		void Show ();
	}

	public class Popup : IPopup
	{
		public event EventHandler AfterPrepare;
		public event EventHandler<PopupEventArgs> Dismiss;
		public event EventHandler<PopupEventArgs> Action;
		public bool showing;

		internal void Prepare ()
		{
			AfterPrepare?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// Nothing is drawn here: Show only sets showing, which Tap or Close clears again.
		/// </summary>
		public void Show ()
		{
			showing = true;
		}

		// A test's call stands for a person's tap on the shown popup.
		public void Tap (string actionType, string actionValue)
		{
			showing = false;
			Action?.Invoke (this, new PopupEventArgs { ActionType = actionType, ActionValue = actionValue });
		}

		public void Close ()
		{
			showing = false;
			Dismiss?.Invoke (this, new PopupEventArgs ());
		}
	}
}
