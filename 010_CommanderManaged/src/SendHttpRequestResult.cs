/*
 * Holds a status code and a description that cannot change after construction; the HttpStatusCode
 * constructor casts the enum to int, so both constructors store the same plain number.
 */
using System.Net;

namespace Commander.Managed
{
    public class SendHttpRequestResult
    {
        public SendHttpRequestResult(HttpStatusCode code, string description) : this((int) code, description) { }
        public SendHttpRequestResult(int code, string description) {
            statusCode = code;
            statusDescription = description;
        }
        private int statusCode;
        public int StatusCode { get { return statusCode; } }

        private string statusDescription;
        public string Description { get { return statusDescription; } }
    }
}
