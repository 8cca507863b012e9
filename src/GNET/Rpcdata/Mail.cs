/*
 * Holds one mail: its int id, the sender's long id and name, and three byte blocks for title,
 * content and attachment, all copied and moved through an OctetsStream in one fixed order.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A mail with its text and attachment.
    /// </summary>
    public class Mail : MarshalData
    {
        public int mail_id;
        public long sender_id;
        public Octets sender_name;
        public Octets title;
        public Octets content;
        public Octets attachment;

        public Mail()
        {
            // The four Octets fields are made here so that unmarshal can fill each one in place.
            sender_name = new Octets();
            title = new Octets();
            content = new Octets();
            attachment = new Octets();
        }

        public override object Clone()
        {
            // Each of the four Octets goes through Octets.Clone, while only mail_id and sender_id
            // are copied as plain values.
            return new Mail
            {
                mail_id = mail_id,
                sender_id = sender_id,
                sender_name = (Octets)sender_name.Clone(),
                title = (Octets)title.Clone(),
                content = (Octets)content.Clone(),
                attachment = (Octets)attachment.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(mail_id);
            os.marshal(sender_id);
            os.marshal(sender_name);
            os.marshal(title);
            os.marshal(content);
            os.marshal(attachment);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // The two numbers come first, then the four byte blocks in marshal's order:
            // sender_name, title, content, attachment.
            os.unmarshal(ref mail_id);
            os.unmarshal(ref sender_id);
            os.unmarshal(sender_name);
            os.unmarshal(title);
            os.unmarshal(content);
            os.unmarshal(attachment);
            return os;
        }
    }
}
