using System;
using System.IO;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Transfer;

namespace SupportCollector
{
    /// <summary>
    /// Uploads a support package to the S3 service named by the settings SupportUploadServiceUrl
    /// and SupportUploadBucket. The object key is "region/case/time_file", where case is the
    /// ticket number of an existing case, else "new".
    /// </summary>
    internal class AmazonS3Client : IDisposable
    {
        private readonly Amazon.S3.AmazonS3Client _client;
        private readonly string _bucket;

        public AmazonS3Client()
        {
            Properties.Settings settings = Properties.Settings.Default;
            _bucket = settings.SupportUploadBucket;
            AmazonS3Config config = new AmazonS3Config
            {
                ServiceURL = settings.SupportUploadServiceUrl,
                ForcePathStyle = true,
                MaxErrorRetry = 1,
                // A plain body with its length; the checksum trailer that the SDK adds by default is
                // written as a chunked body that Mono's HTTP client sends under a plain length.
                RequestChecksumCalculation = RequestChecksumCalculation.WHEN_REQUIRED,
            };
            _client = new Amazon.S3.AmazonS3Client(new AnonymousAWSCredentials(), config);
        }

        /// <summary>
        /// True once the service has stored the file; any failure gives false.
        /// </summary>
        public bool UploadSupportFile(Regions.LicensedRegions region, SupportCaseInfo caseInfo, string filePath, EventHandler<UploadProgressArgs> progress)
        {
            try
            {
                string caseName = caseInfo.IsNewCase || string.IsNullOrEmpty(caseInfo.TicketNumber) ? "new" : caseInfo.TicketNumber;
                TransferUtilityUploadRequest request = new TransferUtilityUploadRequest
                {
                    BucketName = _bucket,
                    FilePath = filePath,
                    Key = string.Format("{0}/{1}/{2:yyyyMMddHHmmss}_{3}", region, caseName, DateTime.UtcNow, Path.GetFileName(filePath)),
                };
                if (progress != null)
                    request.UploadProgressEvent += progress;
                using (TransferUtility transfer = new TransferUtility(_client))
                    transfer.Upload(request);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
