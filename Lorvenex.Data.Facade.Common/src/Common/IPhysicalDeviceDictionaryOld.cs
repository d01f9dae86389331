/*
 * Declares lookups on top of IPhysicalDeviceDictionary. Most parameter categories can be fetched
 * either by integer id or by string name, and each returns a DeviceParameter, while the scale
 * lookups return DeviceScaleParameter. What happens for an unknown id or name is left to
 * implementers.
 */
using System;

namespace Lorvenex.Data.Common
{
    public interface IPhysicalDeviceDictionaryOld : IPhysicalDeviceDictionary
    {

        DeviceParameter Setting(int id);

        DeviceParameter Setting(string name);

        DeviceParameter CalcParameter(int id);

        DeviceParameter CalcParameter(string name);
       
        /// <summary>
        /// Looks up a tolerance method by a MeasureMethod value; the last overload in the interface
        /// takes the method name as a string instead.
        /// </summary>
        DeviceParameter FindToleranceMethod(MeasureMethod method);

        DeviceParameter Tolerance(int id);

        DeviceParameter Tolerance(string name);
       
        /// <summary>
        /// Scale lookup by name only, with no id overload.
        /// </summary>
        DeviceScaleParameter Scale(string name);

        DeviceParameter IlluminantObserver(int id);

        DeviceParameter IlluminantObserver(string name);

        DeviceParameter ToleranceMethode(int id);

        DeviceParameter ToleranceMethode(string name);

        DeviceParameter StatisticDisplay(int id);

        DeviceParameter StatisticDisplay(string name);

        /// <summary>
        /// These searches take only a name and are not tied to one parameter category.
        /// </summary>
        DeviceParameter FindParameterByPropertyName(String name);

        DeviceParameter FindParameterByName(String name);

        DeviceParameter ParameterAngles(int id);

        DeviceParameter ParameterAngles(string name);

        DeviceParameter ParameterFields(int id);

        DeviceParameter ParameterFields(string name);

        DeviceParameter OrgSetting(int id);

        DeviceParameter OrgSetting(string name);

        DeviceParameter OrgCZSetting(int id);

        DeviceParameter OrgCZSetting(string name);

        DeviceScaleParameter GetDeviceScaleByPropertyName(string propName);

        DeviceParameter FindValueParameterByPropertyName(String name);

        DeviceParameter FindValueParameterByName(String name);

        DeviceParameter FindToleranceMethod(string methodName);
    }
}
