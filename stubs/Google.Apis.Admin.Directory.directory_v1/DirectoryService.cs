// Stand-in for the Google Admin SDK Directory client: the service and its ChromeOS devices resource, sending the
// Directory API's REST request through the Google.Apis client library.
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Admin.Directory.directory_v1
{
    public class DirectoryService : BaseClientService
    {
        public DirectoryService(Initializer initializer) : base(initializer)
        {
            Chromeosdevices = new ChromeosdevicesResource(this);
        }

        public override string Name => "admin";

        public override string BaseUri => "https://admin.googleapis.com/";

        public override string BasePath => "";

        public override IList<string> Features => Array.Empty<string>();

        public virtual ChromeosdevicesResource Chromeosdevices { get; }

        public class Scope
        {
            public const string AdminDirectoryDeviceChromeosReadonly = "https://www.googleapis.com/auth/admin.directory.device.chromeos.readonly";
        }
    }

    public class ChromeosdevicesResource
    {
        private readonly IClientService _service;

        public ChromeosdevicesResource(IClientService service)
        {
            _service = service;
        }

        /// <summary>One page of the customer's ChromeOS devices.</summary>
        public virtual ListRequest List(string customerId) => new ListRequest(_service, customerId);

        public class ListRequest : DirectoryBaseServiceRequest<Data.ChromeOsDevices>
        {
            public ListRequest(IClientService service, string customerId) : base(service)
            {
                CustomerId = customerId;
                InitParameters();
            }

            [RequestParameter("customerId", RequestParameterType.Path)]
            public virtual string CustomerId { get; private set; }

            [RequestParameter("maxResults", RequestParameterType.Query)]
            public virtual int? MaxResults { get; set; }

            [RequestParameter("pageToken", RequestParameterType.Query)]
            public virtual string PageToken { get; set; }

            [RequestParameter("projection", RequestParameterType.Query)]
            public virtual ProjectionEnum? Projection { get; set; }

            /// <summary>The device search query (the API's "query" parameter).</summary>
            [RequestParameter("query", RequestParameterType.Query)]
            public virtual string QueryParameters { get; set; }

            public enum ProjectionEnum
            {
                [StringValue("BASIC")]
                BASIC = 0,
                [StringValue("FULL")]
                FULL = 1,
            }

            public override string MethodName => "list";

            public override string HttpMethod => "GET";

            public override string RestPath => "admin/directory/v1/customer/{customerId}/devices/chromeos";

            protected override void InitParameters()
            {
                base.InitParameters();
                RequestParameters.Add("customerId", new Parameter { Name = "customerId", IsRequired = true, ParameterType = "path" });
                RequestParameters.Add("maxResults", new Parameter { Name = "maxResults", IsRequired = false, ParameterType = "query" });
                RequestParameters.Add("pageToken", new Parameter { Name = "pageToken", IsRequired = false, ParameterType = "query" });
                RequestParameters.Add("projection", new Parameter { Name = "projection", IsRequired = false, ParameterType = "query" });
                RequestParameters.Add("query", new Parameter { Name = "query", IsRequired = false, ParameterType = "query" });
            }
        }
    }

    public abstract class DirectoryBaseServiceRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        protected DirectoryBaseServiceRequest(IClientService service) : base(service)
        {
        }
    }
}
