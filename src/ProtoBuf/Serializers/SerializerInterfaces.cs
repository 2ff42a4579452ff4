/*
 * IProtoTypeSerializer adds instance creation and callback hooks to IProtoSerializer.
 * ISerializerProxy exposes an underlying IProtoSerializer.
 */
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
    interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(TypeModel.CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
    }

    interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
