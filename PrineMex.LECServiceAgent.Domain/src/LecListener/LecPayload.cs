/*
 * Base payload that carries an entity name. EventPayload extends it with a success flag and a
 * message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;

namespace PrineMex.LECServiceAgent.Domain.LecListener
{
    public class LecPayload
    {
        public LecPayload()
        {

        }

        private string _Entity;
        public string Entity
        {
            get { return this._Entity; }
            set { this._Entity = value; }
        }
    }
}
