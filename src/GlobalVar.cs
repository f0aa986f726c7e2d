/*
 * Holds program-wide state in static fields that any class can read and write: the chosen Ethernet
 * adapter's name, IPv4 address and mask, the list of adapter entries, router records and a stored
 * password.
 */
using System.Collections.Generic;


namespace QuaviZa
{
    public static class GlobalVar
    {
        public static GlobalVar.structRouterData gobjRouterData;
        public static string gstrFriendlyNameSelectedEthIf;
        //friendly name of Ethernet adapter selected
        public static string gstrIPAdresse_PC_selected_EthIf;
        public static string gstrSubnetMask_PC_selected_EthIf;
        /// <summary>
        /// Has twenty slots, filled from index 0 by GetEthInterfaces with one entry per IPv4
        /// address.
        /// </summary>
        public static string[] garrEthInterfaces = new string[20];

        public static int giNumberSelectedEthIf = -1;
        public struct structRouterData
        {   
            public string strDeviceName;
            public string strLocation;
            public string strFirmwareVersion;
            public string strSerialNo;
            public string strIPaddress;
            public string strSubnetMask;
            public string strMacAddress;

        }
        public static List<structRouterData> gobjTableRouterData = new List<structRouterData>();

        public static bool gboolDoNotClearListviewRouter = false;

        public static string gstrRouterIdentification = "";
        public static string gstrPassword = "";

    }
}
