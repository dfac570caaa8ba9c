/*
 * Static helpers for scale configuration. They set depot file names from native wide strings, look
 * up a named scale's definition, model and protocol, pick a default scale name, and test XML
 * settings for visible input buttons. They also save the scales depot again when it fails
 * validation against the models depot.
 */
using Seagull.Scales;
using Seagull.Scales.Configuration;

public static partial class ScaleSupport
{
  static public unsafe void SetScalesDepotFileLocation(char* scalesDepotFileLocation)
  {
    ScalesDepot.FileName = new string(scalesDepotFileLocation);
  }

  static public unsafe void SetScaleModelsDepotFileLocation(char* scaleModelsDepotFileLocation)
  {
    ScaleModelsDepot.FileName = new string(scaleModelsDepotFileLocation);
  }

  /// <summary>
  /// Returns false and leaves the ref arguments untouched when either depot cannot be obtained;
  /// otherwise the overload taking both depots decides the result.
  /// </summary>
  static public bool GetScaleProperties(
    string scaleName,
    ref ScaleDefinition scaleDefinition,
    ref ScaleModel scaleModel,
    ref IScale protocol)
  {
    ScalesDepot scalesDepot = ScaleSupport.GetScalesDepot();

    if (null != scalesDepot)
    {
      ScaleModelsDepot scaleModelsDepot = ScaleSupport.GetScaleModelsDepot();

      if (null != scaleModelsDepot)
      {
        return ScaleSupport.GetScaleProperties(scaleName, scalesDepot,
          scaleModelsDepot, ref scaleDefinition, ref scaleModel, ref protocol);
      }
    }

    return false;
  }

  static public void SetDefaultScaleName(ScaleSettings scaleSettings)
  {
    ScalesDepot scalesDepot = ScaleSupport.GetScalesDepot();

    // Leaves ScaleName as it was when there is no depot or the depot has no scales; with scales A
    // and B, A is chosen.
    if (null != scalesDepot && scalesDepot.Scales.Count > 0)
    {
      scaleSettings.ScaleName = scalesDepot.Scales[0].ScaleName;
    }
  }

  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  static public unsafe bool HasInputControls(char* sXmlData)
  {
    // A null pointer, or a string whose first character is zero, returns false before any
    // deserialization is attempted.
    if (null == sXmlData ||
      (ushort)0 == *(ushort*)sXmlData
      )
    {
      return false;
    }

    string rsXmlData = new string(sXmlData);
    ScaleSettings scaleSettings = ScaleSettings.Deserialize(rsXmlData);

    if (null != scaleSettings && null != scaleSettings.ScaleAppearanceSettings)
    {
      return
        (scaleSettings.ScaleAppearanceSettings.ShowCaptureButton ||
        scaleSettings.ScaleAppearanceSettings.ShowTareButton ||
        scaleSettings.ScaleAppearanceSettings.ShowClearTareWeightButton)
        ? true : false;
    }

    return false;
  }

  static private void ValidateScalesDepot()
  {
    ScalesDepot scalesDepot = ScaleSupport.GetScalesDepot();
    ScaleModelsDepot modelsDepot = ScaleSupport.GetScaleModelsDepot();

    // Saves only when Validate returns false; a missing scales depot skips both validation and
    // saving.
    if (null != scalesDepot && !scalesDepot.Validate(modelsDepot))
    {
      ScaleSupport.SaveScalesDepot(scalesDepot);
    }
  }
}
