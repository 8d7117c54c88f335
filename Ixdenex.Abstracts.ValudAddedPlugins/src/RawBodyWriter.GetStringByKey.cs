namespace Ixdenex.Abstracts.ValudAddedPlugins.Middleware.Json
{
    public partial class RawBodyWriter : global::System.ServiceModel.Channels.BodyWriter
    {
        protected override void OnWriteBodyContents(global::System.Xml.XmlDictionaryWriter writer)
        {
            writer.WriteStartElement((string)GetStringByKey(930));
            writer.WriteBase64(_content, 0, _content.Length);
            writer.WriteEndElement();
        }

        internal static object GetStringByKey(int o)
        {
            return global::vJiGl01UUJfXfNWas3.ValueBoxer.KX0HrYNeb(o);
        }
    }
}
