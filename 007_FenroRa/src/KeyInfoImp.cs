/*
 * Concrete key holding a type code, a label and a second-key family, all set through internal
 * properties. The family stays the default char '\0', not 无键族 '0', until a KeyFactory grid is
 * read.
 */
using System;
namespace FenroRa
{
    class KeyInfoImp : IKeyInfo
    {
        internal char secondeKeyType { get; set; }
        internal int keyType { get; set; }
        internal String keyInfo { get; set; }

        public override string getKeyInfo()
        {
            return keyInfo;
        }


        public override int getKeyType()
        {
            return keyType;
        }

        public override char getSecondKeyType()
        {
            return this.secondeKeyType;
        }
    }
}
