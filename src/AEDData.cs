/*
 * Queries a remote AED map service for defibrillators in a square around a point and turns the
 * JSON reply into AEDinfo objects. Get builds the query URL, sends one blocking HTTP request and
 * hands the parsed root object to ParseJsonAndLoadAEDs. That method builds one AEDinfo per device
 * and calls ParseAndLoadAvailability for each device's opening times. Get returns null when the
 * reply is not 200 OK or lacks an "objects" key, but an empty list when "objects" has no
 * "devices".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Json;
using System.Net;

namespace MedDossier
{
	public class AEDData
	{
        /// <summary>
        /// span is added to and subtracted from both coordinates in degrees, so the box is 2*span
        /// wide and high. The call blocks the calling thread until the reply is read, and network
        /// failures come out as exceptions from GetResponse.
        /// </summary>
        public static List<AEDinfo> Get(double latitude, double longitude, double span)
        {
			// A fixed en-US culture keeps '.' as the decimal separator whatever the device locale,
			// so 52.5 is sent as "52.5" and not "52,5".
			System.Globalization.CultureInfo cult = new System.Globalization.CultureInfo("en-US", true);
			
			string latitudeString = latitude.ToString(cult);
            string longitudeString = longitude.ToString(cult);
			// Example: latitude 52.0, longitude 5.0 and span 0.1 give north 52.1, south 51.9, west
			// 4.9 and east 5.1.
			string northString = (latitude + span).ToString(cult);
			string westString = (longitude - span).ToString(cult);
			string southString = (latitude - span).ToString(cult);
			string eastString = (longitude + span).ToString(cult);

			// Only the coordinates vary between calls; the remaining query parameters are the same
			// on every request.
			string url = "http://www.aed4.eu/?page=mobile&method=aed.query.region&lat=" + latitudeString + "&lon=" + longitudeString + "&north=" + northString + "&west=" + westString + "&south=" + southString + "&east=" + eastString + "&zoom=15&validated=0&available=0";
			HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            // Accepts gzip or deflate replies; the stream read below is already decompressed.
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
			
			using(var response = (HttpWebResponse)request.GetResponse())
            {
                // GetResponse already throws for HTTP error statuses, so this check only turns
                // other non-200 replies into null.
                if(response.StatusCode == HttpStatusCode.OK)
                {
                    using(StreamReader r = new StreamReader(response.GetResponseStream()))
                    {
						// The whole reply is parsed at once, and malformed JSON throws here.
						var json = JsonValue.Load(r);
		                if(json.ContainsKey("objects"))
		                {
		                    // Only a reply with an "objects" key reaches the parser; every other
		                    // OK reply falls through to the null below.
		                    return ParseJsonAndLoadAEDs((JsonObject)json);
		                }
					}
				}

                return null;
            }
        }
		
		/// <summary>
		/// Reads objects.devices as an array of JSON objects and maps each device onto an AEDinfo,
		/// keeping the service's order. A missing key or a value of the wrong type throws from the
		/// indexer or an explicit cast, so one bad device aborts the whole result.
		/// </summary>
		private static List<AEDinfo> ParseJsonAndLoadAEDs(JsonObject json)
        {
            var res = new List<AEDinfo>();
            JsonValue data = json["objects"];
            if(data.ContainsKey("devices"))
            {
                // Each element is cast to JsonObject, and an element that is not an object throws
                // InvalidCastException.
                foreach(JsonObject jo in (IEnumerable)data["devices"])
                {
                    // phone is read with ToString instead of a cast, which returns the value's
                    // JSON text: a numeric phone comes back as its digits, and a JSON string keeps
                    // its quote marks. The "public" key lands in public_.
                    res.Add(
						new AEDinfo()
						{
							id = (int)jo["id"],
			                name = (string)jo["name"],
			                location = (string)jo["location"],
			                address = (string)jo["address"],
			                zipcode = (string)jo["zipcode"],
			                city = (string)jo["city"],
			                phone = jo["phone"].ToString(),
			                lat = (double)jo["lat"],
			                lon = (double)jo["lon"],
			                distance = (double)jo["distance"], //in km
			                public_ = (bool)jo["public"],
			                validated = (bool)jo["validated"],
			                available = (bool)jo["available"],
			                availability = ParseAndLoadAvailability((JsonArray)jo["availability"]),
			                imageURL = (string)jo["imageURL"]
						}
					);
                }
            }
            else
            {
				// A missing "devices" key is only logged, and the caller gets an empty list, not
				// null.
				Console.WriteLine("[ParseJsonAndLoadAEDs] [De key 'devices' is niet gevonden in het resultaat]");
			}
			
            return res;
        }
		
		/// <summary>
		/// Builds one AEDavailable per element of the device's availability array, in array order;
		/// an empty array yields an empty list.
		/// </summary>
		private static List<AEDavailable> ParseAndLoadAvailability(JsonArray json)
		{
			var res = new List<AEDavailable>();
            foreach(var jo in json)
			{
				res.Add(
                    new AEDavailable()
                    {
						day = (int)jo["day"],
		                start = (string)jo["start"],
		                end = (string)jo["end"]
					});
			}	
			return res;
		}
	}
	
	/// <summary>
	/// Holds one device as returned by the service, each property filled from the JSON key of the
	/// same name, except public_, which holds the "public" key.
	/// </summary>
	public class AEDinfo
	{
		public int id { get; set; } //den AED id die je aanroept op de website
        public string name { get; set; } //aed naam
        public string location { get; set; } //location van de aed, bijv. Albert Heijn > Hoofdingang
        public string address { get; set; }
        public string zipcode { get; set; }
        public string city { get; set; }
        public string phone { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public double distance { get; set; } //in km
        public bool public_ { get; set; } // een AED die 24 uur per dag beschikbaar is en voor iedereen bereikbaar
        public bool validated { get; set; } // aantoonbaar correct op de kaart opgenomen
        public bool available { get; set; } // de AED is volledig operationeel en klaar voor gebruik
        public List<AEDavailable> availability { get; set; }
        public string imageURL { get; set; }
		
	}
	
	/// <summary>
	/// One opening-time entry; start and end are the raw strings from the service and are not
	/// parsed.
	/// </summary>
	public class AEDavailable
	{
		public int day{ get; set; } // day: begint bij dag 1, wordt week afgesloten op dag 7
		public string start { get; set; }
		public string end { get; set; }
	}
}
