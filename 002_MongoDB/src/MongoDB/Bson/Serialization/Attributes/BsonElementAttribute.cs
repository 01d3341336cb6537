/*
 * Attribute with an optional element name argument; neither constructor stores anything.
 */
using System;
namespace MongoDB.Bson.Serialization.Attributes
{
    public class BsonElementAttribute : Attribute
    {
        public BsonElementAttribute() { }

        public BsonElementAttribute(string elementName) { }
    }
}
