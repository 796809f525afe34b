using System;

namespace ParsecClient.Classes
{
    /// <summary>
    /// A raid group the user has joined or created; the list is kept in settings through
    /// Serializer. AdminPassword is only known for groups created from this client.
    /// </summary>
    [Serializable()]
    public class RaidGroup
    {
        public string Name { get; set; }
        public string Password { get; set; }
        public string AdminPassword { get; set; }
    }
}
