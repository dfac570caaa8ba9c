using System;
using System.Collections.Generic;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Reprint
{
    /// <summary>One logged print job to print again: all its labels, or the labels listed.</summary>
    public class ReprintItem
    {
        public int PrintJobID { get; set; }
        public int[] LabelIds { get; set; }
        public string JobName { get; set; }
        public Peer Server { get; set; }
        public string Printer { get; set; }
        public string PrintToFile { get; set; }
        public string PrintToFileName { get; set; }
    }

    /// <summary>
    /// A reprint request: the logged jobs (or labels of them) to print again, on a printer, sent
    /// to the system database service of the server that logged them, which has the engine
    /// print them.
    /// </summary>
    public abstract class ReprintJobBase
    {
        private readonly List<ReprintItem> _items = new List<ReprintItem>();

        public abstract string ConnectionString { get; }
        public Peer DefaultServer { get; set; }
        public string DefaultPrinter { get; set; }
        public IList<ReprintItem> Items { get { return _items; } }

        public bool ContainsReprint(int printJobID)
        {
            return _items.Exists(i => i.PrintJobID == printJobID && i.LabelIds == null);
        }

        public bool ContainsReprint(int printJobID, int[] labelIds)
        {
            return _items.Exists(i => i.PrintJobID == printJobID && (i.LabelIds == null || Array.TrueForAll(labelIds, id => Array.IndexOf(i.LabelIds, id) >= 0)));
        }

        public void AddReprint(int printJobID, int[] labelIds, string jobName, Peer server, string printer, string printToFile, string printToFileName)
        {
            _items.Add(new ReprintItem { PrintJobID = printJobID, LabelIds = labelIds, JobName = jobName, Server = server, Printer = printer, PrintToFile = printToFile, PrintToFileName = printToFileName });
        }

        public void AddReprint(int printJobID, string jobName, Peer server, string printer, string printToFile, string printToFileName)
        {
            AddReprint(printJobID, null, jobName, server, printer, printToFile, printToFileName);
        }

        /// <summary>The request the service's Resubmit reads: each job with its printer and labels.</summary>
        public string CreateRequest(string printer)
        {
            XmlResubmit request = new XmlResubmit();
            request.PrintJobs = _items.ConvertAll(i => new ResubmitPrintJob
            {
                Id = i.PrintJobID,
                Printer = string.IsNullOrEmpty(printer) ? i.Printer : printer,
                Labels = i.LabelIds == null ? null : Array.ConvertAll(i.LabelIds, id => new ResubmitPrintJobLabelsLabel { Value = id })
            }).ToArray();
            return XmlResubmit.Serialize(request);
        }

        /// <summary>The service of the server: over IPC on this machine, else over TCP.</summary>
        protected virtual IBtReprintJob GetService(Peer server)
        {
            ServerStatelessConnection connection = new ServerStatelessConnection(server ?? new Peer(Environment.MachineName));
            if (server == null || string.Equals(server.Name, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(server.Name, "localhost", StringComparison.OrdinalIgnoreCase))
                connection.ConnectLocal();
            else
                connection.Connect();
            return connection.DataServices.GetReprintJob();
        }

        /// <summary>The messages of the last reprint's result: the request's and each job's.</summary>
        public List<PmtMessage> LastMessages { get; } = new List<PmtMessage>();

        /// <summary>Sends the reprints to the server's service and keeps the result's messages.</summary>
        public XmlResubmitResult Send(string printer)
        {
            string answer = GetService(DefaultServer).Resubmit(CreateRequest(printer), Guid.NewGuid(), null);
            XmlResubmitResult result = XmlResubmitResult.Deserialize(answer);
            LastMessages.Clear();
            if (result != null && result.Request != null && result.Request.Messages != null)
                LastMessages.AddRange(result.Request.Messages);
            if (result != null && result.Jobs != null)
                foreach (PmtResult job in result.Jobs)
                    if (job != null && job.Messages != null)
                        LastMessages.AddRange(job.Messages);
            return result;
        }
    }
}
