/*
 * Builds two serializer registries on first request and caches them for the rest of the process.
 * Complete starts from the full base registry, swaps five serializers for their Ex counterparts
 * and adds four more. CompleteInfos copies Complete but replaces the measure value serializer with
 * one that does not write children. Both getters share one lock, so each registry is built only
 * once even under concurrent access.
 */
using System.Collections.Generic;

namespace Lorvenex.Data.Xml
{
    public static class SerializerRegistries
    {
        private static XmlElementSerializerRegistry completeInfo;
        private static XmlElementSerializerRegistry complete;
        private static object myStaticLock = new object();

        public static XmlElementSerializerRegistry Complete
        {
            get
            {
                lock (myStaticLock)
                {
                    if (complete == null)
                    {
                        var serializers = new List<XmlElementSerializer>();

                        foreach (var serializer in XmlElementSerializerRegistry.CompleteRegistry.GetAllSerializer())
                        {
                            // The is tests also match subclasses of these five types, so any
                            // derived serializer in the base registry is dropped as well.
                            if (!(serializer is XmlDataValueEnumSerializer)  &&
                                !(serializer is XmlParameterEnumSerializer)  &&
                                !(serializer is XmlMeasureValueSerializer)   &&
                                !(serializer is XmlScaleValueSerializer)     &&
                                !(serializer is XmlStandardSerializer))
                            {
                                serializers.Add(serializer);
                            }
                        }

                        serializers.Add(new XmlDataValueEnumSerializerEx());
                        serializers.Add(new XmlParameterEnumSerializerEx());
                        serializers.Add(new XmlMeasureValueSerializerEx());
                        serializers.Add(new XmlScaleValueSerializerEx());
                        serializers.Add(new XmlStandardSerializerEx());
                        serializers.Add(new XmlFilterConfigurationSerializer());
                        serializers.Add(new XmlAnalysisPropertyDescriptorConfigurationSerializer());
                        serializers.Add(new XmlAnalysisPropertyDescriptorConfigurationCollectionSerializer());
                        serializers.Add(new XmlDateFilterConfigurationSerializer());

                        complete = new XmlElementSerializerRegistry(serializers);
                    }
                    return complete;
                }
            }
        }

        public static XmlElementSerializerRegistry CompleteInfos
        {
            get
            {
                lock (myStaticLock)
                {
                    if (completeInfo == null)
                    {
                        var serializers = new List<XmlElementSerializer>();

                        // Reading Complete here takes the same lock again. A C# lock is reentrant
                        // for the thread that owns it, so this does not deadlock, and it builds
                        // Complete first if needed.
                        foreach (var serializer in Complete.GetAllSerializer())
                        {
                            if (!(serializer is XmlMeasureValueSerializerEx))
                            {
                                serializers.Add(serializer);
                            }
                        }

                        // Only the measure value serializer differs, now with WriteChildren set to
                        // false; the rest come from Complete's list.
                        serializers.Add(new XmlMeasureValueSerializerEx {WriteChildren = false});

                        completeInfo = new XmlElementSerializerRegistry(serializers);
                    }
                    return completeInfo;
                }
            }
        }
    }
}
