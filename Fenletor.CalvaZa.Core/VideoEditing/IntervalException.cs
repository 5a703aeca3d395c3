using System;

namespace Fenletor.CalvaZa.Core.VideoEditing {
	/// <summary>
	/// Exception indiquant une erreur d'Interval
	/// </summary>
	class IntervalException : Exception {
		/// <summary>
		/// Constructeur de l'exception
		/// </summary>
		/// <param name="message">Raison de l'Interval Exception</param>
		public IntervalException(string message)
			: base(message) { }

		/// <summary>
		/// Constructeur de l'exception
		/// </summary>
		/// <param name="message">Raison de l'Interval Exception</param>
		/// <param name="ex">Raison de l'exception à l'origine de l'exception</param>
		public IntervalException(string message, Exception ex)
			: base(message, ex) { }
	}
}
