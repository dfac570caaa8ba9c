/*
 * Shares one value of struct T between processes through a named, pagefile-backed Windows file
 * mapping sized to T, guarded by an optional named mutex. Acquire sets up the mapping, view and
 * mutex, and the view pointer and handles are then shared by every other method. Callers bracket
 * Read or Write with Lock and Unlock, since neither takes the mutex itself. Release or Dispose
 * unmaps the view and closes the handles.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Seagull.Framework.Win32;

namespace Seagull.Framework.IPC
{
    public class SharedMemory<T> : IDisposable where T : struct
  {
    private IntPtr _hFileMapping;
    private Mutex _mutex;
    public IntPtr _pData;

    #region Construction & Destruction

    public SharedMemory()
    {
    }

    ~SharedMemory()
    {
      Dispose(false);
    }

    #endregion

    #region Public Methods

    public void Release()
    {
      CloseSharedMemory();
      CloseMutex();
    }

    public void Acquire(string sharedMemoryName, bool createMutex)
    {
      // Closing any earlier mapping and mutex first lets the same instance be re-acquired under a
      // new name without leaking handles.
      Release();

      IntPtr pSecurityAttributes = IntPtr.Zero;
      IntPtr pDacl = IntPtr.Zero;
      SECURITY_ATTRIBUTES securityAttributes = new SECURITY_ATTRIBUTES();
      try
      {
        try
        {
          SECURITY_DESCRIPTOR securityDescriptor = new SECURITY_DESCRIPTOR();

          // A DACL for SYSTEM and every authenticated login, not anonymous ones. Each login opens
          // the mapping through CreateFileMapping, which asks for all standard rights.
          RawAcl dacl = new RawSecurityDescriptor("D:(A;;GA;;;SY)(A;;GA;;;AU)").DiscretionaryAcl;
          byte[] daclBytes = new byte[dacl.BinaryLength];
          dacl.GetBinaryForm(daclBytes, 0);
          pDacl = Marshal.AllocHGlobal(daclBytes.Length);
          Marshal.Copy(daclBytes, 0, pDacl, daclBytes.Length);

          // If either call fails, pSecurityAttributes stays zero and the mapping is created with
          // default security instead of the custom DACL.
          if (Advapi32.InitializeSecurityDescriptor(out securityDescriptor, /*SECURITY_DESCRIPTOR_REVISION*/ 1) &&
              Advapi32.SetSecurityDescriptorDacl(ref securityDescriptor, true, pDacl, false))
          {
            securityAttributes.nLength = Marshal.SizeOf(securityAttributes);
            securityAttributes.lpSecurityDescriptor = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SECURITY_DESCRIPTOR)));
            Marshal.StructureToPtr(securityDescriptor, securityAttributes.lpSecurityDescriptor, false);
            securityAttributes.bInheritHandle = true;

            // Alloced memory gets freed when the memory mapping gets freed
            // This must be done instead of managed code attributes since the Wow64 code needs unmanaged memory
            pSecurityAttributes = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES)));
            Marshal.StructureToPtr(securityAttributes, pSecurityAttributes, false);
          }

          // Create the memory mapping for all Windows logins to get access
          _hFileMapping = Kernel32.CreateFileMapping(
            new IntPtr(-1),
            pSecurityAttributes,
            Kernel32.FileProtection.PAGE_READWRITE,
            0,
            (uint)Marshal.SizeOf(typeof(T)),
            sharedMemoryName);

          if (_hFileMapping == IntPtr.Zero)
          {
            throw new System.ComponentModel.Win32Exception();
          }

          // Passing 0 as the byte count maps the whole mapping, which is exactly one marshaled T.
          _pData = Kernel32.MapViewOfFile(
            _hFileMapping,
            Kernel32.FileMappingRights.FILE_MAP_READ | Kernel32.FileMappingRights.FILE_MAP_WRITE,
            0,
            0,
            0);

          if (_pData == IntPtr.Zero)
          {
            throw new System.ComponentModel.Win32Exception();
          }

          if (createMutex)
          {
            // The mutex name is the mapping name with an "M" prefix, so "Status" gives "MStatus",
            // and every process using the same name shares the same lock.
            string mutexName = 'M' + sharedMemoryName;

            bool createdNew = false;

            MutexSecurity sec = new MutexSecurity();
            sec.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null), MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow));
            _mutex = new Mutex(false, mutexName, out createdNew, sec);
          }
        }
        catch (Exception)
        {
          // Closes whatever was opened before the failure, then rethrows the original exception.
          Release();
          throw;
        }
      }
      finally
      {
        // Runs on both success and failure, so the unmanaged buffers are freed either way.
        if (pSecurityAttributes != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(pSecurityAttributes);
        }

        if (securityAttributes.lpSecurityDescriptor != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(securityAttributes.lpSecurityDescriptor);
        }

        if (pDacl != IntPtr.Zero)
        {
          Marshal.FreeHGlobal(pDacl);
        }
      }
    }

    public bool Lock()
    {
      // Waits without a timeout. It returns false when Acquire was called without a mutex, so
      // callers cannot tell that case apart from a lock that was never taken.
      if (_mutex != null && _mutex.WaitOne(-1))
      {
        return true;
      }

      return false;
    }

    public void Unlock()
    {
      if (_mutex != null)
      {
        // ReleaseMutex throws if the calling thread does not own the mutex, so Unlock must run on
        // the thread that called Lock.
        _mutex.ReleaseMutex();
      }
    }

    public bool Read(ref T data)
    {
      if (_pData != IntPtr.Zero)
      {
        // Copies the current shared bytes into a new managed T. This takes no lock, so callers
        // should hold Lock for a consistent read.
        data = (T)Marshal.PtrToStructure(_pData, typeof(T));
        return true;
      }

      return false;
    }

    public bool Write(ref T data)
    {
      if (_pData != IntPtr.Zero)
      {
        // Passing false skips freeing the old contents of the view before the overwrite.
        Marshal.StructureToPtr(data, _pData, false);
        return true;
      }

      return false;
    }

    #endregion

    #region Helpers

    private void CloseMutex()
    {
      if (_mutex != null)
      {
        _mutex.Close();
        _mutex = null;
      }
    }

    private void CloseSharedMemory()
    {
      if (_pData != IntPtr.Zero)
      {
        Kernel32.UnmapViewOfFile(_pData);
        _pData = IntPtr.Zero;
      }

      if (_hFileMapping != IntPtr.Zero)
      {
        Kernel32.CloseHandle(_hFileMapping);
        _hFileMapping = IntPtr.Zero;
      }
    }

    private void Dispose(bool disposing)
    {
      // The finalizer path closes only the unmanaged view and handle, because the Mutex is a
      // managed object that may already have been finalized.
      CloseSharedMemory();

      if (disposing)
      {
        CloseMutex();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
