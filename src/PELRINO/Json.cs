using System.Text.Json;

namespace PELRINO
{
    public class Json
    {
        /// <summary>
        /// JSON text of the object (a dictionary of event properties).
        /// </summary>
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }
    }
}
