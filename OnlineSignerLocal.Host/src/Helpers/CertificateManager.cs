/*
 * Loads certificate base definitions from the CertificatesConfiguration settings, hands them to
 * AppManager.CertManager and prints the result of its check.
 */
using AppManager;
using OnlineSignerLocal.Common.Helpers;
using System;
using System.Collections.Generic;

namespace OnlineSignerLocal.Host.Helpers
{
    public class CertificateManager
    {
        public static void Install()
        {
            "** Certificate Checker  **".AsConsoleMessage(LogLevel.System);
            var keys = ConfigHelper.Instance.GetAllKeysAppSetting("CertificatesConfiguration");

            var certbaseList = new Dictionary<string, Certbase>();

            foreach (string key in keys)
            {
                var data = ConfigHelper.Instance.GetSplitedAppSetting("CertificatesConfiguration", key);
                // Each value must split into at least four parts. Extra parts are ignored; fewer
                // throw, which aborts startup through Program's catch.
                if (data.Length < 4)
                {
                    throw new Exception("Certificate config is changed.");
                }

                // Dictionary.Add throws if the same key appears twice.
                certbaseList.Add(key, new Certbase(data[0], data[1], data[2], data[3]));
            }

            AppManager.CertManager.AddCertBases(certbaseList);

            // The check result is only printed; whatever it is, Install returns normally and
            // startup continues.
            CertVerifyResult result = AppManager.CertManager.CheckCertificateBases();

            $" Certificate Checker Result = {result.ToString()}".AsConsoleMessage(LogLevel.System);
        }
    }
}
