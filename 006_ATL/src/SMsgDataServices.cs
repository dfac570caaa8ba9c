using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Collections;
using System.Security.Principal;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Runtime.InteropServices;


using Seagull.BtSystem;
using XmlDataService = Seagull.Librarian.Core.XmlDataService;

/// <summary>
/// Controls registration and lifetime of channels.
/// </summary>
internal class SDSChannelRegistrar : IDisposable
{
  static private IpcChannel m_ipcChannel = null;
  static private TcpChannel m_tcpChannel = null;

  static Settings m_settings = new Settings();

  /// <summary>
  /// The static constructor registers the client channel once per AppDomain, before any member of
  /// this type is first used.
  /// </summary>
  static SDSChannelRegistrar()
  {
    RegisterChannel();
  }

  /// <summary>
  /// Returns false instead of throwing, so a failed registration leaves remote calls to fail later
  /// in DataService rather than during type initialization.
  /// </summary>
  static bool RegisterChannel()
  {
    IDictionary properties = null;
    bool bRetVal = true;

    try
    {
      // Enable authenticated client request
      m_ipcChannel = new IpcChannel();

      if (m_ipcChannel != null)
      {
        properties = new Hashtable();
        properties["name"] = "ipc";
        properties["secure"] = true;
        // Connection timeout comes from Settings; a short value keeps callers from blocking when
        // the logging service is not running.
        properties["connectionTimeout"] = m_settings.IpcChannelConnectionTimeout;
        // Impersonation lets the server act under the caller's identity; "secure" must be true for
        // this level to take effect.
        properties["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;
        // A separate client-only channel is registered here; m_ipcChannel itself is never passed
        // to ChannelServices in this method.
        ChannelServices.RegisterChannel(new IpcClientChannel(properties, null), false);
      }
      else
      {
        bRetVal = false;
      }
    }
    catch (Exception)
    {
      bRetVal = false;
    }

    return bRetVal;
  }

  /// <summary>
  /// Each channel field is cleared after unregistering, so a second call does nothing; any
  /// exception is reported only as false.
  /// </summary>
  static bool UnregisterChannel()
  {
    bool bRetVal = true;

    try
    {
      if (m_ipcChannel != null)
      {
        ChannelServices.UnregisterChannel(m_ipcChannel);
        m_ipcChannel = null;
      }

      if (m_tcpChannel != null)
      {
        ChannelServices.UnregisterChannel(m_tcpChannel);
        m_tcpChannel = null;
      }
    }
    catch (Exception)
    {
      bRetVal = false;
    }

    return bRetVal;
  }

  #region IDisposable Members

  /// <summary>
  /// Releases the resources held by this object.
  /// </summary>
  protected virtual void Dispose(bool disposing)
  {
    if (disposing)
    {
      // Get rid of managed resources.
      UnregisterChannel();
    }
  }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  public void Dispose()
  {
    Dispose(true); // As a public method, client can call Dispose method.
    GC.SuppressFinalize(this);
  }

  #endregion
}

/// <summary>
/// Controls registration and retrieval of server interfaces.
/// </summary>
internal class SDSInterfaceHelper : IDisposable
{
  /// <summary>
  /// Creating an instance forces SDSChannelRegistrar's static constructor to run, so the channel
  /// exists before DataService builds a proxy.
  /// </summary>
  static private SDSChannelRegistrar m_registrar = new SDSChannelRegistrar();

  static Settings m_settings = new Settings();

  #region IDisposable Members

  /// <summary>
  /// Releases the resources held by this object.
  /// </summary>
  protected virtual void Dispose(bool disposing)
  {
  }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  public void Dispose()
  {
    Dispose(true); // As a public method, client can call Dispose method.
    GC.SuppressFinalize(this);
  }

  #endregion

  /// <summary>
  /// Retrieves data services interface.
  /// </summary>
  static public IDataServices DataService
  {
    // Activator.GetObject only builds a proxy and does not contact the server; an unreachable
    // service shows up on the first remote call.
    get
    {
      IDataServices sdsObject = null;

      try
      {
        // The following string is actually the URL name of the server's well known object location.  It looks like a URL so it's convenient
        // the way it is implemented currently, but it could change someday so please avoid assumptions on that.
        sdsObject = (IDataServices)Activator.GetObject(typeof(IDataServices),
          "ipc://" + m_settings.IpcPortDataService + "/" + m_settings.DataServiceSingleton);
      }
      catch (Exception)
      {
      }

      // Null only when building the proxy threw; callers must still expect remote calls on a
      // non-null proxy to fail.
      return sdsObject;
    }
  }

  static private IServerProperties GetServerProperties()
  {
    IServerProperties serverProperties = null;
    IDataServices sdsObject = DataService;

    if (null == sdsObject)
    {
      return serverProperties;
    }

    // Only the first branch can match for this return type; the other branches never run.
    if (typeof(IServerProperties) == typeof(IServerProperties))
    {
      serverProperties = sdsObject.GetProperties();
    }
    else if (typeof(IServerProperties) == typeof(IMessageLog))
    {
      serverProperties = (IServerProperties)sdsObject.GetMessageLog();
    }
    else if (typeof(IServerProperties) == typeof(IBtPrintJob))
    {
      serverProperties = (IServerProperties)sdsObject.GetBtPrintJob();
    }

    return serverProperties;
  }

  static private IMessageLog GetMessageLog()
  {
    IMessageLog messageLog = null;
    IDataServices sdsObject = DataService;

    if (null == sdsObject)
    {
      return messageLog;
    }

    // Only the IMessageLog branch matches; the rest never run.
    if (typeof(IMessageLog) == typeof(IServerProperties))
    {
      messageLog = (IMessageLog)sdsObject.GetProperties();
    }
    else if (typeof(IMessageLog) == typeof(IMessageLog))
    {
      messageLog = sdsObject.GetMessageLog();
    }
    else if (typeof(IMessageLog) == typeof(IBtPrintJob))
    {
      messageLog = (IMessageLog)sdsObject.GetBtPrintJob();
    }

    return messageLog;
  }

  static private IBtPrintJob GetBtPrintJob()
  {
    IBtPrintJob btPrintJob = null;
    IDataServices sdsObject = DataService;

    if (null == sdsObject)
    {
      return btPrintJob;
    }

    // Only the IBtPrintJob branch matches; the rest never run.
    if (typeof(IBtPrintJob) == typeof(IServerProperties))
    {
      btPrintJob = (IBtPrintJob)sdsObject.GetProperties();
    }
    else if (typeof(IBtPrintJob) == typeof(IMessageLog))
    {
      btPrintJob = (IBtPrintJob)sdsObject.GetMessageLog();
    }
    else if (typeof(IBtPrintJob) == typeof(IBtPrintJob))
    {
      btPrintJob = sdsObject.GetBtPrintJob();
    }

    return btPrintJob;
  }

  /// <summary>
  /// Retrieves service properties.
  /// </summary>
  static public IServerProperties ServerProperties
  {
    get
    {
      // Any exception from the remote call, such as an unreachable server, is swallowed and
      // reported as null.
      IServerProperties serverProperties = null;

      try
      {
        serverProperties = GetServerProperties();
      }
      catch (Exception)
      {
      }

      return serverProperties;
    }
  }

  /// <summary>
  /// Retrieves message log object.
  /// </summary>
  static public IMessageLog MessageLog
  {
    get
    {
      IMessageLog messageLog = null;

      try
      {
        messageLog = GetMessageLog();
      }
      catch (Exception)
      {
      }

      return messageLog;
    }
  }

  /// <summary>
  /// Retrieves the print job object.
  /// </summary>
  static public IBtPrintJob BtPrintJob
  {
    get
    {
      IBtPrintJob btPrintJob = null;

      try
      {
        btPrintJob = GetBtPrintJob();
      }
      catch (Exception)
      {
      }

      return btPrintJob;
    }
  }
}

internal unsafe partial class SMsgDataServices : IDisposable
{
  // static initialization

  static SMsgDataServices()
  {
  }

  #region IDisposable Members

  /// <summary>
  /// Releases the resources held by this object.
  /// </summary>
  protected virtual void Dispose(bool disposing)
  {
  }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  public void Dispose()
  {
    Dispose(true); // As a public method, client can call Dispose method.
    GC.SuppressFinalize(this);
  }

  #endregion

  /// <summary>
  /// Sends message log data to the central
  /// management center log, if it exists.
  /// </summary>
  /// <param name="xml">XML log data</param>
  /// <returns>true if the message was logged</returns>
  static public bool LogMessageXml(char* xml)
  {
    // The native string must be null-terminated UTF-16; PtrToStringUni reads up to the first null
    // character.
    IntPtr intPtr = new IntPtr(xml);
    String lista = Marshal.PtrToStringUni(intPtr);

    return LogMessageXml(lista);
  }

  /// <summary>
  /// Returns false when the service is unreachable or the remote call throws, so callers can fall
  /// back to other logging.
  /// </summary>
  static public bool LogMessageXml(String xml)
  {
    IMessageLog messageLog;

    try
    {
      messageLog = SDSInterfaceHelper.MessageLog;

      if (null == messageLog)
      {
        return false;
      }

      messageLog.LogMessageXml(xml, null);
    }
    catch (Exception)
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// Sends a label image of a print job to the print job log, if it exists.
  /// </summary>
  /// <param name="printJobGuid">Identifier of the print job</param>
  /// <param name="image">Image data</param>
  /// <param name="imageFormatType">Format of the image data</param>
  /// <param name="pageNumber">Page number</param>
  /// <param name="labelNumber">Label number</param>
  /// <param name="labelBack">true for the back side of the label</param>
  static public void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber, bool labelBack)
  {
    // Failures are swallowed, so a missing logging service never interrupts printing.
    try
    {
      IBtPrintJob btPrintJob = SDSInterfaceHelper.BtPrintJob;

      if (null == btPrintJob)
      {
        return;
      }
      else
      {
        btPrintJob.LogLabelImage(printJobGuid, image, imageFormatType, pageNumber, labelNumber, labelBack, null);
      }
    }
    catch (Exception)
    {
    }

    return;
  }

  /// <summary>
  /// Determines whether the print job log is available.
  /// </summary>
  /// <returns>true if the print job log can be reached.</returns>
  [return: MarshalAs(UnmanagedType.U1)]
  static public bool IsEnabled()
  {
    try
    {
      // This call actually reaches the server through GetBtPrintJob, so a true result means the
      // service answered.
      return (null == SDSInterfaceHelper.BtPrintJob) ? false : true;
    }
    catch (Exception)
    {
    }

    return false;
  }

  /// <summary>
  /// Unlike the other members, exceptions from GetServiceProperties or Deserialize reach the caller
  /// here.
  /// </summary>
  static public XmlDataService GetServerProperties()
  {
    IServerProperties serverProperties = SDSInterfaceHelper.ServerProperties;

    if (null == serverProperties)
    {
      return null;
    }

    return XmlDataService.Deserialize(serverProperties.GetServiceProperties(false, 0, null));
  }
}
