using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenletor.CalvaZa.Core.Object
{
	/// <summary>
	/// Observable
	/// Implements an Observable
	/// </summary>
	public abstract class Observable
	{
		/// <summary>
		/// Observable observers
		/// </summary>
		public List<IObserver> observers = new List<IObserver>();

		#region Public methods

		/// <summary>
		/// Attaches an observator
		/// </summary>
		/// <param name="o">IObserver</param>
		public void Attach(IObserver o)
		{
			// If the observer is valid 
			if (o != null)
			{
				// Duplicates are allowed; an observer attached twice is updated twice per Notify.
				observers.Add(o);
			}
		}

		/// <summary>
		/// Detaches an observator
		/// </summary>
		/// <param name="o">IObserver</param>
		public void Detach(IObserver o)
		{
			if (observers.Contains(o))
			{
				// Removes a single occurrence, so an observer attached twice stays attached once.
				observers.Remove(o);
			}
		}

		/// <summary>
		/// Notifies all observators passing a progress event
		/// </summary>
		/// <param name="p">Progress of this observable</param>
		public void Notify(ProgressEvent p)
		{
			if(observers.Count > 0)
			{
				// Update must not call Attach or Detach, since changing the list during foreach
				// throws InvalidOperationException.
				foreach (IObserver observer in observers)
				{
					observer.Update(p);
				}
			}
		}
		#endregion
	}
}
