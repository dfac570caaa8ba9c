using System;

namespace Seagull.Framework.Threading
{

	/// <summary>
	/// Provides an interface for a ThreadWorker that works within the context of the TemplateThread.
	/// </summary>
	public interface IThreadWorker
	{
		/// <summary>
		/// Gets whether the Worker should be reset.
		/// </summary>
		bool NeedsReset
		{
			// Only a getter is declared, so callers cannot set this through the interface. They
			// read it to decide whether to call Reset, which runs after an error.
			get;
		}

		/// <summary>
		/// Initializes the Worker.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		bool Initialize(TemplateThread context);

		/// <summary>
		/// Performs the core job of the Worker.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		bool Execute(TemplateThread context);

		/// <summary>
		/// Resets the Worker after an error.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		bool Reset(TemplateThread context);
		
		/// <summary>
		/// Shutdowns the Worker.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		bool Shutdown(TemplateThread context);

		/// <summary>
		/// Handles an exception.
		/// </summary>
		/// <param name="ex"></param>
		void OnException(Exception ex);
	}
}
