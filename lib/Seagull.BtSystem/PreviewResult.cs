using System;

namespace Seagull.BtSystem
{
    /// <summary>
    /// A preview made by the service: the image, or a serialized result with the messages.
    /// </summary>
    [Serializable]
    public class PreviewResult
    {
        public byte[] ImageBlob { get; set; }
        public string Result { get; set; }
    }
}
