using System;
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
					int procsbefore = 0;
					try 
					{
						Process[] procs = Process.GetProcessesByName("acrodist");
						foreach (Process p in procs)
						{
							procsbefore = procsbefore + p.Id;
						}
					}
					catch{}
					m_distiller = new ACRODISTXLib.PdfDistillerClass();
					int procsafter = 0;
					try
					{
						Process[] procs = Process.GetProcessesByName("acrodist");
						foreach (Process p in procs)
						{
							procsafter = procsafter + p.Id;
						}
					}
					catch { }
					
					// The new process id is estimated as the difference of id sums before and
					// after creation. For example, ids {100} before and {100, 240} after give 240.
					// This holds only if no other acrodist process starts or exits at the same
					// time.
					m_procId = procsafter - procsbefore;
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
