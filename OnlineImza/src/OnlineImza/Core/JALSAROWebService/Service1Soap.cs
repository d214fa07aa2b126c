namespace OnlineImza.Core.JALSAROWebService {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JALSAROWebService.Service1Soap")]
    public interface Service1Soap {
        
        // CODEGEN: Generating message contract since the wrapper name (GetFileDetailsRequest) of message GetFileDetailsRequest does not match the default value (GetFileDetails)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetFileDetails", ReplyAction="*")]
        GetFileDetailsResponse GetFileDetails(GetFileDetailsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SaveReceivedFileRequest) of message SaveReceivedFileRequest does not match the default value (SaveReceivedFile)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveReceivedFile", ReplyAction="*")]
        SaveReceivedFileResponse SaveReceivedFile(SaveReceivedFileRequest request);
    }
}
