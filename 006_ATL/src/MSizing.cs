/*
 * Wraps raw pointers to two native-layout page structs in managed proxy objects whose methods can
 * serve as event handlers, forwarding each call to the method of the same name on the pointed-to
 * struct. A proxy keeps the pointer given to its constructor until detach clears it. From then on
 * every forwarding method throws ArgumentNullException instead of dereferencing. The garbage
 * collector does not track the pointer, so the target must stay at that address while the proxy is
 * attached.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BarTender.Managed.DataTypes;

internal partial struct DataSourceDataTypePage {
  public unsafe class delegate_proxy_type
  {
      /// <summary>
      /// Raw address of the target struct; null means detached, and every handler below tests it
      /// before use.
      /// </summary>
      DataSourceDataTypePage* m_p_native_target;

      public delegate_proxy_type(DataSourceDataTypePage* pNativeTarget)
      {
          m_p_native_target = pNativeTarget;
      }

      /// <summary>
      /// Call this before the target struct goes away, so that later event calls fail with an
      /// exception rather than reach freed memory.
      /// </summary>
      public void detach()
      {
          m_p_native_target = null;
      }

      public void OnDataTypePropertyChanged(
          object arg0, 
          bool arg1)
      {
          if (m_p_native_target == null)
          {
              throw new ArgumentNullException("Delegate call failed: " + "Native sink was not attached or has already detached " + "from the managed proxy (m_p_native_target == NULL). " + "Hint: see if native sink was destructed or not " + "constructed properly");
          }

          // Passes both arguments through unchanged; any exception thrown by the target propagates
          // to the event's caller.
          m_p_native_target->OnDataTypePropertyChanged(
              arg0, 
              arg1);
      }

      public string OnGetLegacyDateTimeFormatString(
          object arg0, 
          LegacyFormatterEventArgs arg1)
      {
          if (m_p_native_target == null)
          {
              throw new ArgumentNullException("Delegate call failed: " + "Native sink was not attached or has already detached " + "from the managed proxy (m_p_native_target == NULL). " + "Hint: see if native sink was destructed or not " + "constructed properly");
          }

          return m_p_native_target->OnGetLegacyDateTimeFormatString(
              arg0, 
              arg1);
      }

      public DateTimePatternList OnGetLegacyPatternList(
          object arg0, 
          LegacyFormatterEventArgs arg1)
      {
          if (m_p_native_target == null)
          {
              throw new ArgumentNullException("Delegate call failed: " + "Native sink was not attached or has already detached " + "from the managed proxy (m_p_native_target == NULL). " + "Hint: see if native sink was destructed or not " + "constructed properly");
          }

          return m_p_native_target->OnGetLegacyPatternList(
              arg0, 
              arg1);
      }
  }
}

internal partial struct DataValuesPage {
  /// <summary>
  /// Same attach, detach and guard pattern as the proxy above, here for grid cell value and cell
  /// state notifications.
  /// </summary>
  public unsafe class delegate_proxy_type
  {
      DataValuesPage* m_p_native_target;

      public delegate_proxy_type(DataValuesPage* pNativeTarget)
      {
          m_p_native_target = pNativeTarget;
      }

      public void detach()
      {
          m_p_native_target = null;
      }

      public void CellValueChanged(
          object arg0, 
          DataGridViewCellEventArgs arg1)
      {
          // Guard as above: a grid event raised after detach surfaces here as an exception instead
          // of a call through a cleared pointer.
          if (m_p_native_target == null)
          {
              throw new ArgumentNullException("Delegate call failed: " + "Native sink was not attached or has already detached " + "from the managed proxy (m_p_native_target == NULL). " + "Hint: see if native sink was destructed or not " + "constructed properly");
          }

          m_p_native_target->CellValueChanged(
              arg0, 
              arg1);
      }

      public void CellStateChanged(
          object arg0, 
          DataGridViewCellStateChangedEventArgs arg1)
      {
          if (m_p_native_target == null)
          {
              throw new ArgumentNullException("Delegate call failed: " + "Native sink was not attached or has already detached " + "from the managed proxy (m_p_native_target == NULL). " + "Hint: see if native sink was destructed or not " + "constructed properly");
          }

          m_p_native_target->CellStateChanged(
              arg0, 
              arg1);
      }
  }
}
