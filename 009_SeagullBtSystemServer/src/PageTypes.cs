namespace Seagull.BtSystem.Server {
    using System.Xml.Serialization;


    /// <summary>
    /// <para>XSD Schema Type: BtPagesType/Page/LabelObject/SubString/@type</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum PagesTypePageLabelObjectSubStringType {
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Screen Data</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Screen Data")]
        ScreenData,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Database Field</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Database Field")]
        DatabaseField,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Date</para>
        /// </summary>
        Date,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Time</para>
        /// </summary>
        Time,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Label Object String</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Label Object String")]
        LabelObjectString,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Printer Code Template Field</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Printer Code Template Field")]
        PrinterCodeTemplateField,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Visual Basic Script</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Visual Basic Script")]
        VisualBasicScript,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Prompt At Print</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Prompt At Print")]
        PromptAtPrint,
        
        /// <summary>
        /// <para>XSD Schema Enumeration: Disk Wizard</para>
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("Disk Wizard")]
        DiskWizard,
    }
    #region PagesTypePageStatus

    /// <summary>
    /// <para>XSD Schema Type: BtPagesType/Page/@status</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum PagesTypePageStatus {
        Spooled = 0,
        Printed = 1,
        Failed = 2,
        Unknown = 3,
    }
    #endregion

    /// <summary>
    /// <para>XSD Schema Type: BtPagesType/Page/MediaHandling/@action</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    #region PagesTypePageMediaHandlingAction
    public enum PagesTypePageMediaHandlingAction {
        Pause = 0,
        WaitForLabelTakenSensor = 1,
        Cut = 2,
        CutAndPause = 3,
    }
    #endregion
}
