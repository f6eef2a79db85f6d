/*
 * Extends the user with a newsletter preference stored under "user_newsletter". It is read when
 * the user is built from JSON and again on Login, and written back by ToJson together with the
 * last-login value copied from RawData. The defaults differ by path: a missing key gives false in
 * the constructor but true in Login, and an unparsable value in the constructor gives true.
 */
using System.Net.Http;
using Newtonsoft.Json;
using ModernHttpClient;
using System;
using CydeRio;
using CydeRio.UI.CoreV5;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
    public class Custom_User : User
    {
        public bool ReceiveNewsletter { get; set; }

        public Custom_User() : base()
        {

        }



        /// <summary>
        /// Convert.ToBoolean accepts "True" or "false" in any case, while a value like "1" throws
        /// FormatException, which the catch turns into true.
        /// </summary>
        public Custom_User(JToken aData) : base(aData)
        {
            this.ReceiveNewsletter = false;
            try
            {
                if (aData["user_newsletter"] != null)
                {
                    this.ReceiveNewsletter = Convert.ToBoolean(aData["user_newsletter"].ToString());

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Custom_User constructor crash!\n" + ex.Message);
                this.ReceiveNewsletter = true;
            }
            Console.WriteLine("Custom User created");

        }

        public override JToken ToJson()
        {
            var lReturn =  base.ToJson();
            lReturn["user_newsletter"] = this.ReceiveNewsletter;
            // The last-login value is copied straight from the raw data, so it is null in the
            // output when the raw data has no such key.
            if (RawData != null)
            {
                lReturn["user_datelastlogin"] = RawData["user_datelastlogin"];
            }
            else
            {
                Console.WriteLine("Null Raw Datas");
            }
            return lReturn;
        }

        public override void Login(JToken aData, Boolean aFireLogin)
        {

            base.Login(aData, aFireLogin);
            // Unlike the constructor, the conversion here is not wrapped in a try, so a value that
            // cannot be parsed throws out of Login after base.Login has already run.
            if(aData["user_newsletter"] != null)
            {
                this.ReceiveNewsletter = Convert.ToBoolean((string)aData["user_newsletter"]);
            }
            else
            {
                this.ReceiveNewsletter = true;
            }
        }


    }
}
