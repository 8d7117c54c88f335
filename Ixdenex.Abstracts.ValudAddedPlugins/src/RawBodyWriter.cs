/*
 * Writes a stored byte array as a WCF message body, Base64-encoded inside one XML element whose
 * name is looked up from a string table.
 */
using System.ServiceModel.Channels;
using System.Xml;

namespace Ixdenex.Abstracts.ValudAddedPlugins.Middleware.Json
{
    public partial class RawBodyWriter : BodyWriter
    {
        protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
        {
            writer.WriteStartElement((string)ResourceHost.StringTable.GetString(930));
            // Encodes all of _content, from offset 0 to its full length.
            writer.WriteBase64(this._content, 0, this._content.Length);
            writer.WriteEndElement();
        }
    }
}
