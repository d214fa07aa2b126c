namespace OnlineImza.Core.JALSAROWebService {
    using System;

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileDetailsRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFileDetailsRequest {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileDetailsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFileDetailsResponse {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveReceivedFileRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveReceivedFileRequest {
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveReceivedFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveReceivedFileResponse {
    }
}
