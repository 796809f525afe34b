namespace ParsecClient.ParsecRaidWebService {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://raidsync.example/", ConfigurationName="ParsecRaidWebService.ParsecRaidServiceSoap")]
    public interface ParsecRaidServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://raidsync.example/SyncRaidStats", ReplyAction="*")]
        ParsecClient.ParsecRaidWebService.SyncRaidStatsResponse SyncRaidStats(ParsecClient.ParsecRaidWebService.SyncRaidStatsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://raidsync.example/GetRaidStats", ReplyAction="*")]
        ParsecClient.ParsecRaidWebService.GetRaidStatsResponse GetRaidStats(ParsecClient.ParsecRaidWebService.GetRaidStatsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://raidsync.example/TestConnection", ReplyAction="*")]
        ParsecClient.ParsecRaidWebService.TestConnectionResponse TestConnection(ParsecClient.ParsecRaidWebService.TestConnectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://raidsync.example/Disconnect", ReplyAction="*")]
        ParsecClient.ParsecRaidWebService.DisconnectResponse Disconnect(ParsecClient.ParsecRaidWebService.DisconnectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://raidsync.example/RequestRaidGroup", ReplyAction="*")]
        ParsecClient.ParsecRaidWebService.RequestRaidGroupResponse RequestRaidGroup(ParsecClient.ParsecRaidWebService.RequestRaidGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://raidsync.example/DeleteRaidGroup", ReplyAction="*")]
        ParsecClient.ParsecRaidWebService.DeleteRaidGroupResponse DeleteRaidGroup(ParsecClient.ParsecRaidWebService.DeleteRaidGroupRequest request);
    }
}
