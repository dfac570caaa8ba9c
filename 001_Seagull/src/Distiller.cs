using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Principal;

/// <summary>
/// Summary description for Distiller
/// </summary>
public class Distiller : IDisposable
{
	
	/// <summary>
	/// Gets an instance of the distiller com object model COM object to convert a 
	/// PDF file to EPS.
	/// </summary>
	public ACRODISTXLib.PdfDistiller DistillerInstance
	{
		get
		{
			if (m_distiller == null)
			{
				// The COM object is created under the application identity captured in the
				// constructor, not the impersonated request user.
				WindowsImpersonationContext wic = m_applicationIdentity.Impersonate();
				try
				{
					List<int> procsbefore = new List<int>();
					try 
					{
						Process[] procs = Process.GetProcessesByName("acrodist");
						foreach (Process p in procs)
						{
							procsbefore.Add(p.Id);
						}
					}
					catch{ procsbefore = null; }
					m_distiller = new ACRODISTXLib.PdfDistillerClass();
					int procsafter = 0;
					try
					{
						Process[] procs = Process.GetProcessesByName("acrodist");
						foreach (Process p in procs)
						{
							if (procsbefore != null && !procsbefore.Contains(p.Id))
							{
								procsafter = (procsafter == 0) ? p.Id : -1;
							}
						}
					}
					catch { }
					
					// The new process id is the single acrodist id present after creation but
					// not before. For example, ids {100} before and {100, 240} after give 240.
					// If no new id or more than one new id appears, the id stays 0.
					m_procId = (procsafter > 0) ? procsafter : 0;
				}
				catch (Exception)
				{
					// A failed creation leaves the property null, and the next access tries again.
					m_distiller = null;
				}
				wic.Undo();
			}
			return m_distiller;
		}
	}

	/// <summary>
	/// The instance of the distiller COM object to convert a PDF file to EPS.
	/// </summary>
	public ACRODISTXLib.PdfDistiller m_distiller;

	/// <summary>
	/// The process ID of the distiller COM object.
	/// </summary>
	private int m_procId;

	private WindowsIdentity m_applicationIdentity;

	public Distiller()
	{
		m_applicationIdentity = WindowsIdentity.GetCurrent();
	}

	public void Dispose()
	{
		if (m_distiller != null)
		{
			WindowsImpersonationContext wic = m_applicationIdentity.Impersonate();
			System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_distiller);
			m_distiller = null;
			// A procId of 0 means no new process was detected, so nothing is killed.
			if (m_procId != 0)
			{
				try
				{
					Process p = Process.GetProcessById(m_procId);
					p.Kill();
				}
				catch (Exception)
				{

				}
			}
			wic.Undo();
		}
	}
}
