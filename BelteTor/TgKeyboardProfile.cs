/*
 * The keyboard profile and the keyboard-with-lighting profile between ProfileBase and the
 * keyboard profiles of SphinxProfile.cs; they add nothing to ProfileBase but its constructors.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace BelteTor
{
    [Serializable]
    [XmlInclude(typeof(TgLedKeyboardProfile))]
    public class TgKeyboardProfile : ProfileBase
    {
        public TgKeyboardProfile() { }

        public TgKeyboardProfile(Assembly assembly) : base(assembly) { }

        public TgKeyboardProfile(int id, byte profileId, string name, bool isOnBoard) : base(id, profileId, name, isOnBoard) { }
    }

    [Serializable]
    [XmlInclude(typeof(HyKeyboardProfile))]
    public class TgLedKeyboardProfile : TgKeyboardProfile
    {
        public TgLedKeyboardProfile() { }

        public TgLedKeyboardProfile(Assembly assembly) : base(assembly) { }

        public TgLedKeyboardProfile(int id, byte profileId, string name, bool isOnBoard) : base(id, profileId, name, isOnBoard) { }
    }
}
