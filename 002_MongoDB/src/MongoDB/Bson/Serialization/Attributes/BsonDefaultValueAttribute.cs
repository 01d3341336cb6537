/*
 * Marker attribute whose constructor accepts a default value but keeps no state.
 */
using System;
namespace MongoDB.Bson.Serialization.Attributes
{

    public class BsonDefaultValueAttribute : Attribute
    {

        public BsonDefaultValueAttribute(object defaultValue) { }
    }
}
