/*
 * Carries a new role's name, gender and profession as one record that can be copied and written to
 * or read from an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// What the player chose for a new role.
    /// </summary>
    public class CreateRoleInfo : MarshalData
    {
        public Octets name;
        public byte gender;
        public byte prof;

        public CreateRoleInfo()
        {
            // Created here so that a fresh instance already has an Octets for unmarshal to fill in
            // place and for marshal to write.
            name = new Octets();
        }

        public override object Clone()
        {
            return new CreateRoleInfo
            {
                name = (Octets)name.Clone(),
                gender = gender,
                prof = prof
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(name);
            os.marshal(gender);
            os.marshal(prof);
            return os;
        }

        /// <summary>
        /// Reads the fields back in the order marshal writes them: name, then gender, then prof.
        /// Reordering either method on its own shifts every later field.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(name);
            os.unmarshal(ref gender);
            os.unmarshal(ref prof);
            return os;
        }
    }
}
