namespace KactusDiscovery
{
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel.Description;

    /// <summary>
    /// Client channel to the application server at net.tcp://host:port/.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string host, string port)
        {
            System.ServiceModel.ChannelFactory<T> factory = new System.ServiceModel.ChannelFactory<T>(
                new System.ServiceModel.NetTcpBinding(), new System.ServiceModel.EndpointAddress("net.tcp://" + host + ":" + port + "/"));
            KnownTypesBehavior.Apply(factory.Endpoint);
            Channel = factory.CreateChannel();
        }
    }

    /// <summary>
    /// Mono's formatter does not hand an operation's ServiceKnownType to its serializer, so
    /// object[] sent where the contract says object would fail. This passes them on.
    /// </summary>
    public class KnownTypesBehavior : DataContractSerializerOperationBehavior
    {
        readonly OperationDescription operation;

        public KnownTypesBehavior(OperationDescription operation) : base(operation)
        {
            this.operation = operation;
        }

        public static void Apply(ServiceEndpoint endpoint)
        {
            foreach (OperationDescription op in endpoint.Contract.Operations)
            {
                op.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                op.Behaviors.Add(new KnownTypesBehavior(op));
            }
        }

        public override System.Runtime.Serialization.XmlObjectSerializer CreateSerializer(System.Type type, string name, string ns, IList<System.Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, knownTypes.Concat(operation.KnownTypes).ToList());
        }
    }
}
