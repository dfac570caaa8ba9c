namespace Seagull.Scales.Configuration.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Seagull.Scales.Configuration.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string BorderStyleName_Fixed3D {
            get {
                return ResourceManager.GetString("BorderStyleName_Fixed3D", resourceCulture);
            }
        }

        internal static string BorderStyleName_FixedSingle {
            get {
                return ResourceManager.GetString("BorderStyleName_FixedSingle", resourceCulture);
            }
        }

        internal static string BorderStyleName_None {
            get {
                return ResourceManager.GetString("BorderStyleName_None", resourceCulture);
            }
        }

        internal static string BuiltInScaleModels {
            get {
                return ResourceManager.GetString("BuiltInScaleModels", resourceCulture);
            }
        }

        internal static string ConfirmCancelAddScaleCaption {
            get {
                return ResourceManager.GetString("ConfirmCancelAddScaleCaption", resourceCulture);
            }
        }

        internal static string ConfirmCancelAddScaleMessage {
            get {
                return ResourceManager.GetString("ConfirmCancelAddScaleMessage", resourceCulture);
            }
        }

        internal static string ConfirmDeleteScaleCaption {
            get {
                return ResourceManager.GetString("ConfirmDeleteScaleCaption", resourceCulture);
            }
        }

        internal static string ConfirmDeleteScaleMessage {
            get {
                return ResourceManager.GetString("ConfirmDeleteScaleMessage", resourceCulture);
            }
        }

        internal static string DefaultScaleCopyName {
            get {
                return ResourceManager.GetString("DefaultScaleCopyName", resourceCulture);
            }
        }

        internal static string DefaultScaleCopyName2 {
            get {
                return ResourceManager.GetString("DefaultScaleCopyName2", resourceCulture);
            }
        }

        internal static string DefaultScaleDuplicateName {
            get {
                return ResourceManager.GetString("DefaultScaleDuplicateName", resourceCulture);
            }
        }

        internal static string DuplicateProtocolNameCaption {
            get {
                return ResourceManager.GetString("DuplicateProtocolNameCaption", resourceCulture);
            }
        }

        internal static string DuplicateProtocolNameMessage {
            get {
                return ResourceManager.GetString("DuplicateProtocolNameMessage", resourceCulture);
            }
        }

        internal static string DuplicateScaleModelErrorCaption {
            get {
                return ResourceManager.GetString("DuplicateScaleModelErrorCaption", resourceCulture);
            }
        }

        internal static string DuplicateScaleModelErrorMessage {
            get {
                return ResourceManager.GetString("DuplicateScaleModelErrorMessage", resourceCulture);
            }
        }

        internal static string DuplicateScaleNameErrorCaption {
            get {
                return ResourceManager.GetString("DuplicateScaleNameErrorCaption", resourceCulture);
            }
        }

        internal static string DuplicateScaleNameErrorMessage {
            get {
                return ResourceManager.GetString("DuplicateScaleNameErrorMessage", resourceCulture);
            }
        }

        internal static string EmptyScaleManufacturerErrorCaption {
            get {
                return ResourceManager.GetString("EmptyScaleManufacturerErrorCaption", resourceCulture);
            }
        }

        internal static string EmptyScaleManufacturerErrorMessage {
            get {
                return ResourceManager.GetString("EmptyScaleManufacturerErrorMessage", resourceCulture);
            }
        }

        internal static string EmptyScaleModelErrorCaption {
            get {
                return ResourceManager.GetString("EmptyScaleModelErrorCaption", resourceCulture);
            }
        }

        internal static string EmptyScaleModelErrorMessage {
            get {
                return ResourceManager.GetString("EmptyScaleModelErrorMessage", resourceCulture);
            }
        }

        internal static string EmptyScaleNameErrorCaption {
            get {
                return ResourceManager.GetString("EmptyScaleNameErrorCaption", resourceCulture);
            }
        }

        internal static string EmptyScaleNameErrorMessage {
            get {
                return ResourceManager.GetString("EmptyScaleNameErrorMessage", resourceCulture);
            }
        }

        internal static string GeneralTabScaleModel {
            get {
                return ResourceManager.GetString("GeneralTabScaleModel", resourceCulture);
            }
        }

        internal static string IdsBackText {
            get {
                return ResourceManager.GetString("IdsBackText", resourceCulture);
            }
        }

        internal static string IdsBoth {
            get {
                return ResourceManager.GetString("IdsBoth", resourceCulture);
            }
        }

        internal static string IdsCancelText {
            get {
                return ResourceManager.GetString("IdsCancelText", resourceCulture);
            }
        }

        internal static string IdsCannotLoadModelSettings {
            get {
                return ResourceManager.GetString("IdsCannotLoadModelSettings", resourceCulture);
            }
        }

        internal static string IdsCannotOpenScaleConnection {
            get {
                return ResourceManager.GetString("IdsCannotOpenScaleConnection", resourceCulture);
            }
        }

        internal static string IdsCannotSaveModelSettings {
            get {
                return ResourceManager.GetString("IdsCannotSaveModelSettings", resourceCulture);
            }
        }

        internal static string IdsCapture {
            get {
                return ResourceManager.GetString("IdsCapture", resourceCulture);
            }
        }

        internal static string IdsChooseScaleError {
            get {
                return ResourceManager.GetString("IdsChooseScaleError", resourceCulture);
            }
        }

        internal static string IdsCOMPortSetup {
            get {
                return ResourceManager.GetString("IdsCOMPortSetup", resourceCulture);
            }
        }

        internal static string IdsConnectionFailed {
            get {
                return ResourceManager.GetString("IdsConnectionFailed", resourceCulture);
            }
        }

        internal static string IdsConnectionOptions {
            get {
                return ResourceManager.GetString("IdsConnectionOptions", resourceCulture);
            }
        }

        internal static string IdsConnectionSuccessful {
            get {
                return ResourceManager.GetString("IdsConnectionSuccessful", resourceCulture);
            }
        }

        internal static string IdsDefault {
            get {
                return ResourceManager.GetString("IdsDefault", resourceCulture);
            }
        }

        internal static string IdsDefaultSerialPortSettings {
            get {
                return ResourceManager.GetString("IdsDefaultSerialPortSettings", resourceCulture);
            }
        }

        internal static string IdsEmptyClearTareCommand {
            get {
                return ResourceManager.GetString("IdsEmptyClearTareCommand", resourceCulture);
            }
        }

        internal static string IdsEmptyGetTareCommand {
            get {
                return ResourceManager.GetString("IdsEmptyGetTareCommand", resourceCulture);
            }
        }

        internal static string IdsEmptyGetTareResponse {
            get {
                return ResourceManager.GetString("IdsEmptyGetTareResponse", resourceCulture);
            }
        }

        internal static string IdsEmptyImmediateResponse {
            get {
                return ResourceManager.GetString("IdsEmptyImmediateResponse", resourceCulture);
            }
        }

        internal static string IdsEmptyStableResponse {
            get {
                return ResourceManager.GetString("IdsEmptyStableResponse", resourceCulture);
            }
        }

        internal static string IdsEmptyTareCommand {
            get {
                return ResourceManager.GetString("IdsEmptyTareCommand", resourceCulture);
            }
        }

        internal static string IdsEnterProtocolName {
            get {
                return ResourceManager.GetString("IdsEnterProtocolName", resourceCulture);
            }
        }

        internal static string IdsEnterValidHostName {
            get {
                return ResourceManager.GetString("IdsEnterValidHostName", resourceCulture);
            }
        }

        internal static string IdsEnterValidPort {
            get {
                return ResourceManager.GetString("IdsEnterValidPort", resourceCulture);
            }
        }

        internal static string IdsEven {
            get {
                return ResourceManager.GetString("IdsEven", resourceCulture);
            }
        }

        internal static string IdsFinishText {
            get {
                return ResourceManager.GetString("IdsFinishText", resourceCulture);
            }
        }

        internal static string IdsGrossWeightParsingResult {
            get {
                return ResourceManager.GetString("IdsGrossWeightParsingResult", resourceCulture);
            }
        }

        internal static string IdsHardware {
            get {
                return ResourceManager.GetString("IdsHardware", resourceCulture);
            }
        }

        internal static string IdsMark {
            get {
                return ResourceManager.GetString("IdsMark", resourceCulture);
            }
        }

        internal static string IdsModelInUseErrorCaption {
            get {
                return ResourceManager.GetString("IdsModelInUseErrorCaption", resourceCulture);
            }
        }

        internal static string IdsModelInUseErrorMessage {
            get {
                return ResourceManager.GetString("IdsModelInUseErrorMessage", resourceCulture);
            }
        }

        internal static string IdsNetWeightParsingResult {
            get {
                return ResourceManager.GetString("IdsNetWeightParsingResult", resourceCulture);
            }
        }

        internal static string IdsNextText {
            get {
                return ResourceManager.GetString("IdsNextText", resourceCulture);
            }
        }

        internal static string IdsNo {
            get {
                return ResourceManager.GetString("IdsNo", resourceCulture);
            }
        }

        internal static string IdsNone {
            get {
                return ResourceManager.GetString("IdsNone", resourceCulture);
            }
        }

        internal static string IdsNoValue {
            get {
                return ResourceManager.GetString("IdsNoValue", resourceCulture);
            }
        }

        internal static string IdsOdd {
            get {
                return ResourceManager.GetString("IdsOdd", resourceCulture);
            }
        }

        internal static string IdsOne {
            get {
                return ResourceManager.GetString("IdsOne", resourceCulture);
            }
        }

        internal static string IdsOnePointFive {
            get {
                return ResourceManager.GetString("IdsOnePointFive", resourceCulture);
            }
        }

        internal static string IdsParsingResult {
            get {
                return ResourceManager.GetString("IdsParsingResult", resourceCulture);
            }
        }

        internal static string IdsPortSettings {
            get {
                return ResourceManager.GetString("IdsPortSettings", resourceCulture);
            }
        }

        internal static string IdsProceedText {
            get {
                return ResourceManager.GetString("IdsProceedText", resourceCulture);
            }
        }

        internal static string IdsProperties {
            get {
                return ResourceManager.GetString("IdsProperties", resourceCulture);
            }
        }

        internal static string IdsProtocolDoesNotExist {
            get {
                return ResourceManager.GetString("IdsProtocolDoesNotExist", resourceCulture);
            }
        }

        internal static string IdsProtocolInUseErrorCaption {
            get {
                return ResourceManager.GetString("IdsProtocolInUseErrorCaption", resourceCulture);
            }
        }

        internal static string IdsProtocolInUseErrorMessage {
            get {
                return ResourceManager.GetString("IdsProtocolInUseErrorMessage", resourceCulture);
            }
        }

        internal static string IdsReceivedFromScale {
            get {
                return ResourceManager.GetString("IdsReceivedFromScale", resourceCulture);
            }
        }

        internal static string IdsRedo {
            get {
                return ResourceManager.GetString("IdsRedo", resourceCulture);
            }
        }

        internal static string IdsScale {
            get {
                return ResourceManager.GetString("IdsScale", resourceCulture);
            }
        }

        internal static string IdsScaleDoesNotExist {
            get {
                return ResourceManager.GetString("IdsScaleDoesNotExist", resourceCulture);
            }
        }

        internal static string IdsScaleError {
            get {
                return ResourceManager.GetString("IdsScaleError", resourceCulture);
            }
        }

        internal static string IdsScaleModelProperties {
            get {
                return ResourceManager.GetString("IdsScaleModelProperties", resourceCulture);
            }
        }

        internal static string IdsSelectCOMPort {
            get {
                return ResourceManager.GetString("IdsSelectCOMPort", resourceCulture);
            }
        }

        internal static string IdsSelectConnectionType {
            get {
                return ResourceManager.GetString("IdsSelectConnectionType", resourceCulture);
            }
        }

        internal static string IdsSelectDefaultPortType {
            get {
                return ResourceManager.GetString("IdsSelectDefaultPortType", resourceCulture);
            }
        }

        internal static string IdsSelectDefaultProtocol {
            get {
                return ResourceManager.GetString("IdsSelectDefaultProtocol", resourceCulture);
            }
        }

        internal static string IdsSelectPortType {
            get {
                return ResourceManager.GetString("IdsSelectPortType", resourceCulture);
            }
        }

        internal static string IdsSelectProtocol {
            get {
                return ResourceManager.GetString("IdsSelectProtocol", resourceCulture);
            }
        }

        internal static string IdsSentToScale {
            get {
                return ResourceManager.GetString("IdsSentToScale", resourceCulture);
            }
        }

        internal static string IdsSerialPort {
            get {
                return ResourceManager.GetString("IdsSerialPort", resourceCulture);
            }
        }

        internal static string IdsSpace {
            get {
                return ResourceManager.GetString("IdsSpace", resourceCulture);
            }
        }

        internal static string IdsStableWeightOrImmediateWeightCommandRequired {
            get {
                return ResourceManager.GetString("IdsStableWeightOrImmediateWeightCommandRequired", resourceCulture);
            }
        }

        internal static string IdsStartTest {
            get {
                return ResourceManager.GetString("IdsStartTest", resourceCulture);
            }
        }

        internal static string IdsStopTest {
            get {
                return ResourceManager.GetString("IdsStopTest", resourceCulture);
            }
        }

        internal static string IdsTareWeightParsingResult {
            get {
                return ResourceManager.GetString("IdsTareWeightParsingResult", resourceCulture);
            }
        }

        internal static string IdsTcpConnection {
            get {
                return ResourceManager.GetString("IdsTcpConnection", resourceCulture);
            }
        }

        internal static string IdsTcpIpPort {
            get {
                return ResourceManager.GetString("IdsTcpIpPort", resourceCulture);
            }
        }

        internal static string IdsTcpPortSetup {
            get {
                return ResourceManager.GetString("IdsTcpPortSetup", resourceCulture);
            }
        }

        internal static string IdsTestConnection {
            get {
                return ResourceManager.GetString("IdsTestConnection", resourceCulture);
            }
        }

        internal static string IdsTestConnectionFormTitle {
            get {
                return ResourceManager.GetString("IdsTestConnectionFormTitle", resourceCulture);
            }
        }

        internal static string IdsTwo {
            get {
                return ResourceManager.GetString("IdsTwo", resourceCulture);
            }
        }

        internal static string IdsWeightParsingResult {
            get {
                return ResourceManager.GetString("IdsWeightParsingResult", resourceCulture);
            }
        }

        internal static string IdsWeightText {
            get {
                return ResourceManager.GetString("IdsWeightText", resourceCulture);
            }
        }

        internal static string IdsWizardSummary {
            get {
                return ResourceManager.GetString("IdsWizardSummary", resourceCulture);
            }
        }

        internal static string IdsXOnXOff {
            get {
                return ResourceManager.GetString("IdsXOnXOff", resourceCulture);
            }
        }

        internal static string IdsYes {
            get {
                return ResourceManager.GetString("IdsYes", resourceCulture);
            }
        }

        internal static string InvalidResponsePatternCaption {
            get {
                return ResourceManager.GetString("InvalidResponsePatternCaption", resourceCulture);
            }
        }

        internal static string InvalidScaleProtocolCaption {
            get {
                return ResourceManager.GetString("InvalidScaleProtocolCaption", resourceCulture);
            }
        }

        internal static string InvalidValueCaption {
            get {
                return ResourceManager.GetString("InvalidValueCaption", resourceCulture);
            }
        }

        internal static string InvalidValueMessage {
            get {
                return ResourceManager.GetString("InvalidValueMessage", resourceCulture);
            }
        }

        internal static string RemoveScaleModelWarningCaption {
            get {
                return ResourceManager.GetString("RemoveScaleModelWarningCaption", resourceCulture);
            }
        }

        internal static string RemoveScaleModelWarningMessage {
            get {
                return ResourceManager.GetString("RemoveScaleModelWarningMessage", resourceCulture);
            }
        }

        internal static string RemoveScaleProtocolWarningCaption {
            get {
                return ResourceManager.GetString("RemoveScaleProtocolWarningCaption", resourceCulture);
            }
        }

        internal static string RemoveScaleProtocolWarningMessage {
            get {
                return ResourceManager.GetString("RemoveScaleProtocolWarningMessage", resourceCulture);
            }
        }

        internal static string ScaleFeatureUsage_Auto {
            get {
                return ResourceManager.GetString("ScaleFeatureUsage_Auto", resourceCulture);
            }
        }

        internal static string ScaleFeatureUsage_UsePC {
            get {
                return ResourceManager.GetString("ScaleFeatureUsage_UsePC", resourceCulture);
            }
        }

        internal static string ScaleFeatureUsage_UseScale {
            get {
                return ResourceManager.GetString("ScaleFeatureUsage_UseScale", resourceCulture);
            }
        }

        internal static string ScalePropertiesErrorCaption {
            get {
                return ResourceManager.GetString("ScalePropertiesErrorCaption", resourceCulture);
            }
        }

        internal static string ScalePropertiesMissingModelErrorMessage {
            get {
                return ResourceManager.GetString("ScalePropertiesMissingModelErrorMessage", resourceCulture);
            }
        }

        internal static string ScalePropertiesMissingScaleErrorMessage {
            get {
                return ResourceManager.GetString("ScalePropertiesMissingScaleErrorMessage", resourceCulture);
            }
        }

        internal static string ScalePropertyGridCategory_ScaleDisplayOptions {
            get {
                return ResourceManager.GetString("ScalePropertyGridCategory_ScaleDisplayOptions", resourceCulture);
            }
        }

        internal static string ScalePropertyGridCategory_ScaleToolBarOptions {
            get {
                return ResourceManager.GetString("ScalePropertyGridCategory_ScaleToolBarOptions", resourceCulture);
            }
        }

        internal static string ScalePropertyGridCategory_TextDisplayOptions {
            get {
                return ResourceManager.GetString("ScalePropertyGridCategory_TextDisplayOptions", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_DecimalDigits {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_DecimalDigits", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_DecimalPlaces {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_DecimalPlaces", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_DigitCount {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_DigitCount", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_MajorTickDivisions {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_MajorTickDivisions", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_MaximumValue {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_MaximumValue", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_MinimumValue {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_MinimumValue", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_MinorTickDivisions {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_MinorTickDivisions", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ScaleBorderStyle {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ScaleBorderStyle", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowCaptureButton {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowCaptureButton", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowCapturedWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowCapturedWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowClearTareButton {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowClearTareButton", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowGrossWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowGrossWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowNetWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowNetWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowTareButton {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowTareButton", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowTareWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowTareWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_ShowWeightUnits {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_ShowWeightUnits", resourceCulture);
            }
        }

        internal static string ScalePropertyGridName_TickMarkTextPointSize {
            get {
                return ResourceManager.GetString("ScalePropertyGridName_TickMarkTextPointSize", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_DecimalDigits {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_DecimalDigits", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_DecimalPlaces {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_DecimalPlaces", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_DigitCount {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_DigitCount", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_MajorTickDivisions {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_MajorTickDivisions", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_MaximumValue {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_MaximumValue", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_MinimumValue {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_MinimumValue", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_MinorTickDivisions {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_MinorTickDivisions", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ScaleBorderStyle {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ScaleBorderStyle", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowCaptureButton {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowCaptureButton", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowCapturedWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowCapturedWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowClearTareButton {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowClearTareButton", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowGrossWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowGrossWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowNetWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowNetWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowTareButton {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowTareButton", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowTareWeight {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowTareWeight", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_ShowWeightUnits {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_ShowWeightUnits", resourceCulture);
            }
        }

        internal static string ScalePropertyGridPropertyDescription_TickMarkTextPointSize {
            get {
                return ResourceManager.GetString("ScalePropertyGridPropertyDescription_TickMarkTextPointSize", resourceCulture);
            }
        }
    }
}
