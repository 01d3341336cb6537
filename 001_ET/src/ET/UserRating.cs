/*
 * Record tying a rating id and type to a building, value kept as string.
 */
using ClientProtocol;
using UnityEngine;

namespace ET
{
    public class UserRating
    {
        public long ratingId;
        public long buildingId;
        public RatingType ratingType;
        public string ratingValue;
        
    }
}
