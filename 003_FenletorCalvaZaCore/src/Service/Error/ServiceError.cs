using System;
using System.Collections.Specialized;

namespace Fenletor.CalvaZa.Core.Service.Error
{
    public class ServiceError
    {
        public static int CreateError(string archivePath, bool withLogs, NameValueCollection form)
        {
            throw new NotImplementedException();
        }
    }
}
