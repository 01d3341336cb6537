/*
 * Parameterless marker attribute that carries no state beyond being applied.
 */
using System;
namespace MongoDB.Bson.Serialization.Attributes
{
    public class BsonIdAttribute : Attribute
    {
        public BsonIdAttribute() { }
    }
}
