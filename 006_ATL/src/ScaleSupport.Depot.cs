using System.Windows.Forms;
using ATL;
using Seagull.Scales;
using Seagull.Scales.Configuration;

public static partial class ScaleSupport
{
  /// <summary>
  /// The scales depot at the file location the host set; an unreadable depot gives null.
  /// </summary>
  static public ScalesDepot GetScalesDepot()
  {
    // Only ScalesDepotLoadException is turned into null; any other exception reaches the caller.
    try { return ScalesDepot.Load(ScalesDepot.FileName); }
    catch (ScalesDepotLoadException) { return null; }
  }

  static public ScaleModelsDepot GetScaleModelsDepot()
  {
    try { return ScaleModelsDepot.Instance; }
    catch (ScaleModelsDepotLoadException) { return null; }
  }

  static public void SaveScalesDepot(ScalesDepot scalesDepot)
  {
    ScalesDepot.Save(ScalesDepot.FileName, scalesDepot);
  }

  /// <summary>
  /// Finds the named scale, its model and its protocol; false when the scale is not in the depot.
  /// </summary>
  static public bool GetScaleProperties(string scaleName, ScalesDepot scalesDepot, ScaleModelsDepot scaleModelsDepot,
    ref ScaleDefinition scaleDefinition, ref ScaleModel scaleModel, ref IScale protocol)
  {
    // Scale names match regardless of case, and the first match wins.
    ScaleDefinition found = scalesDepot.Scales.Find(s => string.Equals(s.ScaleName, scaleName, System.StringComparison.OrdinalIgnoreCase));
    if (found == null)
      return false;
    scaleDefinition = found;
    ScaleModel model = null;
    // The model and protocol lookups are skipped for null names. A missing entry leaves that
    // output null, yet the method still returns true.
    if (found.ScaleModel != null)
      scaleModelsDepot.ModelsMap.TryGetValue(found.ScaleModel, out model);
    scaleModel = model;
    ProtocolBase scaleProtocol = null;
    if (found.ProtocolName != null)
      scaleModelsDepot.ScaleProtocolsMap.TryGetValue(found.ProtocolName, out scaleProtocol);
    protocol = scaleProtocol;
    return true;
  }

  static unsafe string Read(NativeValue* s) => new string(Module1.jng((StringSource*)s));

  static unsafe void Write(NativeValue* s, string value)
  {
    fixed (char* p = value) Module1.CString_Assign(s, p);
  }

  static public unsafe bool ShowScaleSetupDialog(HWND__* parent, NativeValue* selectedScaleName)
  {
    // Both depots must load before the dialog opens; if either fails, false is returned and
    // nothing is saved.
    ScalesDepot scalesDepot = GetScalesDepot();
    ScaleModelsDepot modelsDepot = GetScaleModelsDepot();
    if (scalesDepot == null || modelsDepot == null)
      return false;
    // After validation the depot is read again, so the form works on the validated file rather
    // than the copy loaded above.
    ValidateScalesDepot();
    scalesDepot = GetScalesDepot();
    using (ScalePropertiesForm form = new ScalePropertiesForm(Read(selectedScaleName), scalesDepot, modelsDepot, default(ScalePropertiesForm.InitialTab)))
    {
      if (form.ShowDialog(new Seagull.Framework.Utility.WindowWrapper(new System.IntPtr(parent))) != DialogResult.OK)
        return false;
    }
    // The same depot instance that was handed to the form is saved, and only after OK.
    SaveScalesDepot(scalesDepot);
    return true;
  }

  static public unsafe void GetDefaultControlXmlData(NativeValue* sXmlData)
  {
    ScaleSettings settings = new ScaleSettings();
    SetDefaultScaleName(settings);
    Write(sXmlData, settings.Serialize());
  }

  static public unsafe void SetDefaultScaleName(NativeValue* sXmlData)
  {
    // When deserialization yields null, default settings are used, and the default scale name is
    // then written back.
    ScaleSettings settings = ScaleSettings.Deserialize(Read(sXmlData)) ?? new ScaleSettings();
    SetDefaultScaleName(settings);
    Write(sXmlData, settings.Serialize());
  }

  /// <summary>
  /// Picks the first scale of the depot when the settings name none or one the depot lacks; true when the name changed.
  /// </summary>
  static public unsafe bool AutoSelectScale(NativeValue* sXmlData)
  {
    ScaleSettings settings = ScaleSettings.Deserialize(Read(sXmlData)) ?? new ScaleSettings();
    ScalesDepot scalesDepot = GetScalesDepot();
    // Here the names are compared case-sensitively, unlike in GetScaleProperties. When the depot
    // cannot be loaded, the settings stay as they are.
    if (scalesDepot == null || scalesDepot.Scales.Exists(s => s.ScaleName == settings.ScaleName))
      return false;
    string before = settings.ScaleName;
    SetDefaultScaleName(settings);
    Write(sXmlData, settings.Serialize());
    // This returns true only when the name actually differs from the one read.
    return before != settings.ScaleName;
  }
}
