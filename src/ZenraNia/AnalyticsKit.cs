/*
 * Exposes posting of named events, events with key/value data and purchase transactions; the
 * bodies shown return without using their arguments.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZenraNia
{
    public class AnalyticsKit : MonoBehaviour
    {
        
        public void Post (string eventName)
        {
        }

        public void Post (string eventName, Dictionary<string, object> eventData)
        {
        }

        public void PostTransaction (string productId, decimal price)
        {
        }


    }
}
