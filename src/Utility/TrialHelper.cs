using System;
using Microsoft.Phone.Marketplace;

namespace Memory4Fun.Utility
{
    //istanza dei metodi di utilita' tra cui la trial version o full  
	public class TrialHelper
	{
        private bool _bOut;

		/// <summary>
		/// Per-thread instance: each thread queries the license once, on its own first access.
		/// </summary>
		[ThreadStatic]
        private static TrialHelper instance;

		public TrialHelper()
		{

		}

        //creo un istanza del trial helper 
        public static TrialHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new TrialHelper();

                    LicenseInformation myApp = new LicenseInformation();
                    // Cached here; IsTrial never rechecks the license for this instance.
                    instance._bOut = myApp.IsTrial();

				}
				return instance;
			}
		}

        //metodo public per identificare la versione e' di prova o completa del prodotto 
        public bool IsTrial()
        {
            return _bOut;
        }
    }
}
