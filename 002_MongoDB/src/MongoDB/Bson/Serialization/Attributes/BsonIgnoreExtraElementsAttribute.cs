/*
 * Marker attribute with an empty parameterless constructor and no stored data.
 */
using System;
namespace MongoDB.Bson.Serialization.Attributes
{
    public class BsonIgnoreExtraElementsAttribute : Attribute
    {
        public BsonIgnoreExtraElementsAttribute() { }
    }
}
