namespace Lorvenex.Data.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class PhysicalDeviceDictionaryResources {

        /// <summary>
        ///   Looks up a localized string similar to Battery Value.
        /// </summary>
        public static string DeviceScaleParameter_2743 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2743", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;select&gt;.
        /// </summary>
        public static string DeviceScaleParameter_2744 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2744", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DischargingTIme.
        /// </summary>
        public static string DeviceScaleParameter_2745 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2745", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ambient Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2746 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2746", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        public static string DeviceScaleParameter_2747 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2747", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current Voltage.
        /// </summary>
        public static string DeviceScaleParameter_2748 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2748", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Battery Voltage.
        /// </summary>
        public static string DeviceScaleParameter_2749 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2749", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CPU Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2750 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2750", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CPU Usage.
        /// </summary>
        public static string DeviceScaleParameter_2751 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2751", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm Name.
        /// </summary>
        public static string DeviceScaleParameter_2752 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2752", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Completing Operator.
        /// </summary>
        public static string DeviceScaleParameter_2753 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2753", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End Time.
        /// </summary>
        public static string DeviceScaleParameter_2754 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2754", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Values.
        /// </summary>
        public static string DeviceScaleParameter_2755 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2755", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Corporation Deletion.
        /// </summary>
        public static string DeviceScaleParameter_2756 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2756", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to String Value.
        /// </summary>
        public static string DeviceScaleParameter_2757 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2757", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Time.
        /// </summary>
        public static string DeviceScaleParameter_2758 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2758", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Charging Remaining Time.
        /// </summary>
        public static string DeviceScaleParameter_2759 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2759", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Volt.
        /// </summary>
        public static string DeviceScaleParameter_2760 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2760", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Version.
        /// </summary>
        public static string DeviceScaleParameter_2761 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2761", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discharging Remain Time.
        /// </summary>
        public static string DeviceScaleParameter_2762 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2762", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gateway Update.
        /// </summary>
        public static string DeviceScaleParameter_2763 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2763", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HourMeter.
        /// </summary>
        public static string DeviceScaleParameter_2764 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2764", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gateway Internal Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2765 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2765", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reset Warning.
        /// </summary>
        public static string DeviceScaleParameter_2766 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2766", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test.
        /// </summary>
        public static string DeviceScaleParameter_2767 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2767", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cumulative Operating Time.
        /// </summary>
        public static string DeviceScaleParameter_2768 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2768", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Voltage.
        /// </summary>
        public static string DeviceScaleParameter_2769 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2769", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cyclical.
        /// </summary>
        public static string DeviceScaleParameter_2770 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2770", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string DeviceScaleParameter_2771 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2771", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hatalı Veri Transferi.
        /// </summary>
        public static string DeviceScaleParameter_2772 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2772", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Charging Time.
        /// </summary>
        public static string DeviceScaleParameter_2773 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2773", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection Deletion.
        /// </summary>
        public static string DeviceScaleParameter_2774 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2774", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received temperature.
        /// </summary>
        public static string DeviceScaleParameter_2775 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2775", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        public static string DeviceScaleParameter_2776 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2776", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Completing Date.
        /// </summary>
        public static string DeviceScaleParameter_2777 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2777", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Current.
        /// </summary>
        public static string DeviceScaleParameter_2778 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2778", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Charging Current.
        /// </summary>
        public static string DeviceScaleParameter_2779 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2779", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Order.
        /// </summary>
        public static string DeviceScaleParameter_2780 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2780", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm State.
        /// </summary>
        public static string DeviceScaleParameter_2781 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2781", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time Permission.
        /// </summary>
        public static string DeviceScaleParameter_2782 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2782", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string DeviceScaleParameter_2783 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2783", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not yet.
        /// </summary>
        public static string DeviceScaleParameter_2784 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2784", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Inspection.
        /// </summary>
        public static string DeviceScaleParameter_2785 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2785", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Restart.
        /// </summary>
        public static string DeviceScaleParameter_2786 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2786", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Charging Current Integral.
        /// </summary>
        public static string DeviceScaleParameter_2787 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2787", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cell Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2788 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2788", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        public static string DeviceScaleParameter_2789 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2789", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Handle.
        /// </summary>
        public static string DeviceScaleParameter_2790 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2790", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cell Voltages.
        /// </summary>
        public static string DeviceScaleParameter_2791 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2791", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Logical Start.
        /// </summary>
        public static string DeviceScaleParameter_2792 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2792", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Frequency.
        /// </summary>
        public static string DeviceScaleParameter_2793 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2793", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Cell Voltage.
        /// </summary>
        public static string DeviceScaleParameter_2794 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2794", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received State.
        /// </summary>
        public static string DeviceScaleParameter_2795 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2795", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to InternalHourMeter.
        /// </summary>
        public static string DeviceScaleParameter_2796 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2796", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manually Shut Down.
        /// </summary>
        public static string DeviceScaleParameter_2797 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2797", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Pressures.
        /// </summary>
        public static string DeviceScaleParameter_2798 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2798", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Alarm Date.
        /// </summary>
        public static string DeviceScaleParameter_2799 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2799", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Refresh Date.
        /// </summary>
        public static string DeviceScaleParameter_28 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_28", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contactor Opening Counter.
        /// </summary>
        public static string DeviceScaleParameter_2800 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2800", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized/Standby Power Plant Password.
        /// </summary>
        public static string DeviceScaleParameter_2801 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2801", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Alert.
        /// </summary>
        public static string DeviceScaleParameter_2802 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2802", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Positive Output Closed.
        /// </summary>
        public static string DeviceScaleParameter_2803 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2803", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Plant Password.
        /// </summary>
        public static string DeviceScaleParameter_2804 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2804", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_49.
        /// </summary>
        public static string DeviceScaleParameter_2805 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2805", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to BATTERY.
        /// </summary>
        public static string DeviceScaleParameter_2806 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2806", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Time.
        /// </summary>
        public static string DeviceScaleParameter_2807 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2807", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End CVT.
        /// </summary>
        public static string DeviceScaleParameter_2808 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2808", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MANAGEMENT.
        /// </summary>
        public static string DeviceScaleParameter_2809 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2809", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Latitude.
        /// </summary>
        public static string DeviceScaleParameter_2810 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2810", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ALARAM.
        /// </summary>
        public static string DeviceScaleParameter_2811 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2811", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Success.
        /// </summary>
        public static string DeviceScaleParameter_2812 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2812", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to name.
        /// </summary>
        public static string DeviceScaleParameter_2813 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2813", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to State of charging(%).
        /// </summary>
        public static string DeviceScaleParameter_2814 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2814", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration Version.
        /// </summary>
        public static string DeviceScaleParameter_2815 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2815", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This is the second day debit.
        /// </summary>
        public static string DeviceScaleParameter_2816 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2816", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contactor Closing Time.
        /// </summary>
        public static string DeviceScaleParameter_2817 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2817", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOPFLOORID.
        /// </summary>
        public static string DeviceScaleParameter_2818 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2818", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ID Information.
        /// </summary>
        public static string DeviceScaleParameter_2819 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2819", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Repair-User.
        /// </summary>
        public static string DeviceScaleParameter_2820 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2820", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received NVD.
        /// </summary>
        public static string DeviceScaleParameter_2821 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2821", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to State of Health.
        /// </summary>
        public static string DeviceScaleParameter_2822 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2822", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Internal Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2823 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2823", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning Name.
        /// </summary>
        public static string DeviceScaleParameter_2824 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2824", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_10.
        /// </summary>
        public static string DeviceScaleParameter_2825 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2825", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_11.
        /// </summary>
        public static string DeviceScaleParameter_2826 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2826", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_12.
        /// </summary>
        public static string DeviceScaleParameter_2827 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2827", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_13.
        /// </summary>
        public static string DeviceScaleParameter_2828 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2828", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_14.
        /// </summary>
        public static string DeviceScaleParameter_2829 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2829", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discharge time left.
        /// </summary>
        public static string DeviceScaleParameter_2830 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2830", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_15.
        /// </summary>
        public static string DeviceScaleParameter_2831 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2831", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_16.
        /// </summary>
        public static string DeviceScaleParameter_2832 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2832", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_17.
        /// </summary>
        public static string DeviceScaleParameter_2833 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2833", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_18.
        /// </summary>
        public static string DeviceScaleParameter_2834 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2834", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_19.
        /// </summary>
        public static string DeviceScaleParameter_2835 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2835", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Removal.
        /// </summary>
        public static string DeviceScaleParameter_2836 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2836", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last IP.
        /// </summary>
        public static string DeviceScaleParameter_2837 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2837", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mismatch Value.
        /// </summary>
        public static string DeviceScaleParameter_2838 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2838", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sold Date.
        /// </summary>
        public static string DeviceScaleParameter_2839 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2839", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last GPRS Striking.
        /// </summary>
        public static string DeviceScaleParameter_2840 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2840", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Update Complete.
        /// </summary>
        public static string DeviceScaleParameter_2841 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2841", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Connection.
        /// </summary>
        public static string DeviceScaleParameter_2842 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2842", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Installation and Operation.
        /// </summary>
        public static string DeviceScaleParameter_2843 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2843", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shelve Mode.
        /// </summary>
        public static string DeviceScaleParameter_2844 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2844", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Contact.
        /// </summary>
        public static string DeviceScaleParameter_2845 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2845", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_10.
        /// </summary>
        public static string DeviceScaleParameter_2846 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2846", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_11.
        /// </summary>
        public static string DeviceScaleParameter_2847 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2847", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_12.
        /// </summary>
        public static string DeviceScaleParameter_2848 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2848", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_13.
        /// </summary>
        public static string DeviceScaleParameter_2849 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2849", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Motion Stop Time.
        /// </summary>
        public static string DeviceScaleParameter_2850 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2850", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_3.
        /// </summary>
        public static string DeviceScaleParameter_2851 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2851", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_4.
        /// </summary>
        public static string DeviceScaleParameter_2852 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2852", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_5.
        /// </summary>
        public static string DeviceScaleParameter_2853 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2853", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Latitude Ruler.
        /// </summary>
        public static string DeviceScaleParameter_2854 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2854", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Motion Start Time.
        /// </summary>
        public static string DeviceScaleParameter_2855 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2855", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Cut.
        /// </summary>
        public static string DeviceScaleParameter_2856 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2856", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation time.
        /// </summary>
        public static string DeviceScaleParameter_2857 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2857", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_0.
        /// </summary>
        public static string DeviceScaleParameter_2858 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2858", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_1.
        /// </summary>
        public static string DeviceScaleParameter_2859 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2859", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manufacturing Date.
        /// </summary>
        public static string DeviceScaleParameter_2860 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2860", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string DeviceScaleParameter_2861 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2861", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Barcode.
        /// </summary>
        public static string DeviceScaleParameter_2862 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2862", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to State Change Time.
        /// </summary>
        public static string DeviceScaleParameter_2863 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2863", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_88.
        /// </summary>
        public static string DeviceScaleParameter_2864 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2864", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized/Top Level Bundle User.
        /// </summary>
        public static string DeviceScaleParameter_2865 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2865", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The third day of the collection.
        /// </summary>
        public static string DeviceScaleParameter_2866 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2866", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The fourth day of the collection.
        /// </summary>
        public static string DeviceScaleParameter_2867 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2867", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DailyCollection.
        /// </summary>
        public static string DeviceScaleParameter_2868 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2868", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MonthlyCollection.
        /// </summary>
        public static string DeviceScaleParameter_2869 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2869", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Complete  OK Recorded.
        /// </summary>
        public static string DeviceScaleParameter_2870 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2870", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Voltage.
        /// </summary>
        public static string DeviceScaleParameter_2871 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2871", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Not Complete.
        /// </summary>
        public static string DeviceScaleParameter_2872 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2872", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Factor.
        /// </summary>
        public static string DeviceScaleParameter_2873 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2873", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2874 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2874", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Temperatures.
        /// </summary>
        public static string DeviceScaleParameter_2875 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2875", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Communication Type.
        /// </summary>
        public static string DeviceScaleParameter_2876 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2876", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Work Being Caused.
        /// </summary>
        public static string DeviceScaleParameter_2877 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2877", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_90.
        /// </summary>
        public static string DeviceScaleParameter_2878 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2878", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Corporation.
        /// </summary>
        public static string DeviceScaleParameter_2879 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2879", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Permanently Removed.
        /// </summary>
        public static string DeviceScaleParameter_2880 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2880", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        public static string DeviceScaleParameter_2881 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2881", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_2.
        /// </summary>
        public static string DeviceScaleParameter_2882 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2882", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maintainer.
        /// </summary>
        public static string DeviceScaleParameter_2883 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2883", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SubCorporation.
        /// </summary>
        public static string DeviceScaleParameter_2884 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2884", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Motion Time Left.
        /// </summary>
        public static string DeviceScaleParameter_2885 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2885", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_90.
        /// </summary>
        public static string DeviceScaleParameter_2886 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2886", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Engaged Counter.
        /// </summary>
        public static string DeviceScaleParameter_2887 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2887", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current.
        /// </summary>
        public static string DeviceScaleParameter_2888 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2888", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Received Internal Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2889 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2889", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End Date.
        /// </summary>
        public static string DeviceScaleParameter_2890 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2890", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CVT Complete.
        /// </summary>
        public static string DeviceScaleParameter_2891 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2891", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Engine Count.
        /// </summary>
        public static string DeviceScaleParameter_2892 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2892", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DayOfWeek.
        /// </summary>
        public static string DeviceScaleParameter_2893 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2893", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fault Code.
        /// </summary>
        public static string DeviceScaleParameter_2894 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2894", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Irregular Return Warning.
        /// </summary>
        public static string DeviceScaleParameter_2895 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2895", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Energy.
        /// </summary>
        public static string DeviceScaleParameter_2896 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2896", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Charging Remaining.
        /// </summary>
        public static string DeviceScaleParameter_2897 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2897", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Previous Value.
        /// </summary>
        public static string DeviceScaleParameter_2898 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2898", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inner.
        /// </summary>
        public static string DeviceScaleParameter_2899 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2899", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product Code.
        /// </summary>
        public static string DeviceScaleParameter_29 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_29", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 1st Gen-96V-80AH Aseries.
        /// </summary>
        public static string DeviceScaleParameter_2900 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2900", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Receiving check.
        /// </summary>
        public static string DeviceScaleParameter_2901 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2901", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Updating.
        /// </summary>
        public static string DeviceScaleParameter_2902 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2902", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Driving Time.
        /// </summary>
        public static string DeviceScaleParameter_2903 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2903", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Server Response.
        /// </summary>
        public static string DeviceScaleParameter_2904 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2904", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Time Remain.
        /// </summary>
        public static string DeviceScaleParameter_2905 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2905", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name of Firmware.
        /// </summary>
        public static string DeviceScaleParameter_2906 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2906", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Battery Receipt Alert.
        /// </summary>
        public static string DeviceScaleParameter_2907 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2907", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Amb. Received Temperature.
        /// </summary>
        public static string DeviceScaleParameter_2908 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2908", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server reset.
        /// </summary>
        public static string DeviceScaleParameter_2909 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2909", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Main Contactor.
        /// </summary>
        public static string DeviceScaleParameter_2910 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2910", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_66.
        /// </summary>
        public static string DeviceScaleParameter_2911 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2911", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_67.
        /// </summary>
        public static string DeviceScaleParameter_2912 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2912", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_64.
        /// </summary>
        public static string DeviceScaleParameter_2913 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2913", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_65.
        /// </summary>
        public static string DeviceScaleParameter_2914 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2914", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The first day of the collection.
        /// </summary>
        public static string DeviceScaleParameter_2915 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2915", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The second day of the collection.
        /// </summary>
        public static string DeviceScaleParameter_2916 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2916", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lack of holidays.
        /// </summary>
        public static string DeviceScaleParameter_2917 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2917", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_6.
        /// </summary>
        public static string DeviceScaleParameter_2918 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2918", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shop_7.
        /// </summary>
        public static string DeviceScaleParameter_2919 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2919", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ground failure to check.
        /// </summary>
        public static string DeviceScaleParameter_2920 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2920", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Voltages.
        /// </summary>
        public static string DeviceScaleParameter_2921 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2921", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bouns.
        /// </summary>
        public static string DeviceScaleParameter_2922 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2922", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Updating.
        /// </summary>
        public static string DeviceScaleParameter_2923 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2923", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Energy Consumption.
        /// </summary>
        public static string DeviceScaleParameter_2924 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2924", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Comm. Date.
        /// </summary>
        public static string DeviceScaleParameter_2925 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2925", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Currents.
        /// </summary>
        public static string DeviceScaleParameter_2926 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2926", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Up To Shopfloor.
        /// </summary>
        public static string DeviceScaleParameter_2927 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2927", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized/Standby/Top Level Bundle User.
        /// </summary>
        public static string DeviceScaleParameter_2928 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2928", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insulation Value.
        /// </summary>
        public static string DeviceScaleParameter_2929 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2929", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;Data Transfer Fault&gt;.
        /// </summary>
        public static string DeviceScaleParameter_2930 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2930", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Approved power plant password.
        /// </summary>
        public static string DeviceScaleParameter_2931 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2931", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Plant.
        /// </summary>
        public static string DeviceScaleParameter_2932 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2932", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The third day of notification.
        /// </summary>
        public static string DeviceScaleParameter_2933 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2933", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The fourth day of notification.
        /// </summary>
        public static string DeviceScaleParameter_2934 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2934", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Intermediate charging.
        /// </summary>
        public static string DeviceScaleParameter_2935 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2935", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Diprotection.
        /// </summary>
        public static string DeviceScaleParameter_2936 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2936", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string DeviceScaleParameter_2937 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2937", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equalization Loading.
        /// </summary>
        public static string DeviceScaleParameter_2938 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2938", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SHOP_54.
        /// </summary>
        public static string DeviceScaleParameter_2939 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2939", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Energy Recovery.
        /// </summary>
        public static string DeviceScaleParameter_2940 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2940", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 1st Gen-96V-80AH-12.8Kw-C-Series.
        /// </summary>
        public static string DeviceScaleParameter_2941 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2941", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode.
        /// </summary>
        public static string DeviceScaleParameter_2942 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2942", resourceCulture);
            }
        }
    }
}
