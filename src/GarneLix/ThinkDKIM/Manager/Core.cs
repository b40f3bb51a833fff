/*
 * Holds the manager's shared settings: registry paths and web addresses built from constant
 * pieces, plus the static collection of domain keys that Init fills from the registry. Init must
 * run before any DomainKey is built, because the DomainKey constructor checks this collection for
 * duplicates. DomainKey setters set RequiresIISRestart when they write a changed setting.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using Microsoft.Win32;

namespace GarneLix.ThinkDKIM.Manager
{
    public static class Core
    {
        public const string PRODUCT_NAME = "ThinkDKIM for IIS SMTP";

        public const string URL_BASE = "https://www.vendor.example/products/thinkdkim/";
        public const string URL_REF = "?ref=app";
        public const string URL_PRODUCT = URL_BASE + URL_REF;
        public const string URL_HELP = URL_BASE + "help/" + URL_REF;

        public const string URL_API = "https://api.vendor.example/";
        public const string URL_ACTIVATION = URL_API + "license/activation";
        public const string URL_UPDATES = URL_API + "version/latest";

        /// <summary>
        /// Computed once, when the class is first used, from the product version in the file
        /// version resource of the executing assembly.
        /// </summary>
        public static readonly string USER_AGENT = PRODUCT_NAME + " Manager/" + GetProductVersion();

        public static readonly Guid PRODUCT_ID = new Guid(0x4E41444D, 0xC783, 0x4978, 0xBC, 0xE0, 0x39, 0xCF, 0xE3, 0xB7, 0x22, 0x76);

        public const string REGISTRY_ROOT_KEY = "SOFTWARE\\GarneLix\\" + PRODUCT_NAME;
        public const string REGISTRY_DOMAINKEYS_KEY = REGISTRY_ROOT_KEY + "\\DomainKeys";

        public const string REGISTRY_LICENSE_VALUE = "License";
        public const string REGISTRY_EDITION_VALUE = "Edition";

        /// <summary>
        /// Defines whether changes to DKIM settings require an IIS restart
        /// </summary>
        public static bool RequiresIISRestart = false;

        /// <summary>
        /// Null until Init runs; DomainKey reads it in its constructor and in DeleteCertificate,
        /// and Delete removes the instance from it.
        /// </summary>
        public static DomainKeyCollection DomainKeys;

        /// <summary>
        /// Loads the configured domain keys from the registry
        /// </summary>
        public static void Init()
        {
            // The collection is assigned before the loop because each DomainKey constructor calls
            // Core.DomainKeys.Contains, which would throw on a null collection.
            DomainKeys = new DomainKeyCollection();

            // CreateSubKey opens the key or creates it, so a first run gives an empty collection
            // instead of failing; each subkey name is taken as a domain.
            using (RegistryKey hkeyDomainKeys = Registry.LocalMachine.CreateSubKey(REGISTRY_DOMAINKEYS_KEY))
            {
                foreach (string domain in hkeyDomainKeys.GetSubKeyNames())
                    DomainKeys.Add(new DomainKey(domain));
            }
        }

        public static byte[] GetEdition()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTRY_ROOT_KEY))
                return (byte[]) key.GetValue(REGISTRY_EDITION_VALUE);
        }

        public static byte[] GetLicense()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTRY_ROOT_KEY))
                return (byte[]) key.GetValue(REGISTRY_LICENSE_VALUE);
        }

        public static string GetProductVersion()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        }
    }

    public class DomainKeyCollection : KeyedCollection<string, DomainKey>
    {
        /// <summary>
        /// Keys compare ordinally without case, so Example.com and example.com find the same entry.
        /// </summary>
        public DomainKeyCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        protected override string GetKeyForItem(DomainKey item)
        {
            return item.Domain;
        }
    }
}
