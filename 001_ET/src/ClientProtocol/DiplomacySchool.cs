/*
 * Links a school id to an int value and a diplomacy type.
 */
using System;
namespace ClientProtocol
{
    //外交
    [Serializable] public class DiplomacySchool
    {
        public long lSchoolId;
        public int Value;
        public EDipmacyType eDipmacyType;
    }
}
