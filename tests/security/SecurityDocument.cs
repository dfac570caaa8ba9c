using System;
using System.IO;
using Seagull.Security;

namespace Seagull.Tests.Security
{
    /// <summary>
    /// A security document written as the local cache file that the permission checks read; the
    /// previous cache file path comes back on Dispose.
    /// </summary>
    public sealed class SecurityDocument : IDisposable
    {
        // alice: BarTender Run (bit 9) and Print Published Label Formats (bit 11) allowed, the
        // latter also denied. bob: Librarian Run (bit 1) and Open Published Files (bit 5).
        // carol (a domain account, found by SID): Batch Maker Run (bit 1). Everyone: Print
        // Station Run (bit 1).
        public const string Xml = @"<Security Enabled=""True"">
  <SecurityOptions AllowLoginOverride=""False"" />
  <UserRights>
    <User Name=""alice"" SID="""">
      <ApplicationRights Application=""BarTender"" Allow=""00000A00"" Deny=""00000800"" />
      <ApplicationRights Application=""Librarian_FileStates"" Allow=""00000003"" Deny=""00000001"" />
    </User>
    <User Name=""bob"" SID="""">
      <ApplicationRights Application=""Librarian"" Allow=""00000022"" Deny=""00000000"" />
    </User>
    <User Name=""carol"" SID=""S-1-5-21-1-2-3-1001"" Domain=""CORP"">
      <ApplicationRights Application=""BatchMaker"" Allow=""00000002"" Deny=""00000000"" />
    </User>
    <Group Name=""Everyone"" SID=""S-1-1-0"">
      <ApplicationRights Application=""PrintStation"" Allow=""00000002"" Deny=""00000000"" />
    </Group>
  </UserRights>
  <Logging><ApplicationLogging Application=""2"" Actions=""00000200"" /></Logging>
  <ElectronicSignatures><ApplicationSignature Application=""10"" Actions=""00000020"" /></ElectronicSignatures>
  <Encryption EncryptWhenSaving=""True"">
    <EncryptionKey Method=""AES"" CreationDate=""2024-05-01"" Password=""first"" KeyData=""AQIDBA=="" />
    <EncryptionKey Method=""DES"" CreationDate=""not a date"" Password=""second"" KeyData=""not base64"" />
  </Encryption>
</Security>";

        readonly string _previous;
        public readonly string Folder;

        public SecurityDocument(string xml = Xml)
        {
            _previous = StorageManager.CacheFilePath;
            Folder = Path.Combine(Path.GetTempPath(), "security_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            StorageManager.CacheFilePath = Path.Combine(Folder, "cache.xml");
            Write(xml);
        }

        public void Write(string xml)
        {
            File.WriteAllText(StorageManager.CacheFilePath, xml);
            SecurityDocCache.Refresh(RefreshCondition.Always);
        }

        public void Dispose()
        {
            StorageManager.CacheFilePath = _previous;
            SecurityDocCache.Refresh(RefreshCondition.Always);
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
