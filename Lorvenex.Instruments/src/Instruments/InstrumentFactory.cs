/*
 * Maps hardware entries to Instrument objects through registered creator delegates. Specific
 * registrations are keyed by family, optional subfamily and priority, and generic fallbacks are
 * keyed only by priority; the two kinds live in separate lists that are only ever added to. A
 * lookup filters the specific list by the entry's family and subfamily, takes the match with the
 * highest priority value and invokes its creator with the manager and entry.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Hardware;
using Lorvenex.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Instruments
{
    public class InstrumentFactory
    {
        /// <summary>
        /// Immutable registration record; FamilyType and SubfamilyType are both null for generic
        /// registrations, and SubfamilyType alone is null for family-wide ones.
        /// </summary>
        private class InstrumentFactoryContext
        {

            public Func<InstrumentManager, InstrumentEntry, Instrument> Creator
            {
                get;
                private set;
            }

            public Type InstrumentType
            {
                get;
                private set;
            }

            public FamilyType FamilyType
            {
                get;
                private set;
            }

            public SubfamilyType SubfamilyType
            {
                get;
                private set;
            }

            public InstrumentFactoryPriority Priority
            {
                get;
                private set;
            }

            public InstrumentFactoryContext(Type instrumentType, FamilyType familyType, SubfamilyType subfamilyType, InstrumentFactoryPriority priority, Func<InstrumentManager, InstrumentEntry, Instrument> creator)
            {
                Guard.ThrowArgumentNullException(instrumentType);
                Guard.ThrowArgumentNullException(creator);

                Priority = priority;
                InstrumentType = instrumentType;
                FamilyType = familyType;
                SubfamilyType = subfamilyType;
                Creator = creator;
            }

        }

        /// <summary>
        /// Family-specific registrations searched by FindContext; list order matters only to break
        /// priority ties.
        /// </summary>
        private readonly List<InstrumentFactory.InstrumentFactoryContext> factories = new List<InstrumentFactory.InstrumentFactoryContext>();
        /// <summary>
        /// Generic registrations with no family, holding at most one per priority value.
        /// </summary>
        private readonly List<InstrumentFactory.InstrumentFactoryContext> factoriesGeneric = new List<InstrumentFactory.InstrumentFactoryContext>();
        /// <summary>
        /// Deferred query over the live list, so enumerating it while a registration is being added
        /// throws from the list enumerator.
        /// </summary>
        public IEnumerable<Type> RegisteredInstrumentTypes
        {
            get
            {
                return factories.Select((InstrumentFactoryContext f) => f.InstrumentType);
            }
        }

        public IEnumerable<Type> RegisteredGenericInstrumentTypes
        {
            get
            {
                return factoriesGeneric.Select((InstrumentFactoryContext f) => f.InstrumentType);
            }
        }

        public void RegisterInstrumentConstructor<T>(FamilyType family, Func<InstrumentManager, InstrumentEntry, T> constructionAction, InstrumentFactoryPriority priority = InstrumentFactoryPriority.Customer) where T : Instrument
        {
            // A null subfamily creates a family-wide registration that matches every subfamily of
            // that family.
            RegisterInstrumentConstructor(family, null, constructionAction, priority);
        }

        public void RegisterInstrumentConstructor<T>(FamilyType family, SubfamilyType subfamily, Func<InstrumentManager, InstrumentEntry, T> constructionAction, InstrumentFactoryPriority priority = InstrumentFactoryPriority.Customer) where T : Instrument
        {
            Guard.ThrowArgumentNullException(family);

            // A duplicate is an exact (family, subfamily, priority) match, so a family-wide and a
            // subfamily registration at the same priority can coexist, as can one key at several
            // priorities.
            if (FindContext(family, subfamily, priority) != null)
                throw new InvalidOperationException("Duplicate instrument registration.");

            // Func is covariant in its result, so the typed creator can be stored as a Func
            // returning Instrument.
            factories.Add(new InstrumentFactoryContext(typeof(T), family, subfamily, priority, constructionAction));
        }

        public void RegisterGenericInstrumentConstructor<T>(Func<InstrumentManager, InstrumentEntry, T> constructionAction, InstrumentFactoryPriority priority = InstrumentFactoryPriority.Customer) where T : Instrument
        {
            // Priority is the only key for generic registrations.
            if (factoriesGeneric.Any(f => f.Priority == priority))
                throw new InvalidOperationException("Duplicate instrument registration.");

            factoriesGeneric.Add(new InstrumentFactoryContext(typeof(T), null, null, priority, constructionAction));
        }

        /// <summary>
        /// Uses the same lookup as GetInstrumentInstance, but returns false instead of throwing
        /// when the entry or its InstrumentInfo is null.
        /// </summary>
        public bool HasInstrumentFactory(InstrumentManager manager, InstrumentEntry entry)
        {
            if (entry == null || entry.InstrumentInfo == null)
                return false;

            // The uint subfamily converts to a non-null uint?, so both family-wide and
            // exact-subfamily registrations can match.
            return FindContext((uint)entry.InstrumentInfo.FamilyType, (uint)entry.InstrumentInfo.SubfamilyType) != null;
        }

        public Instrument GetInstrumentInstance(InstrumentManager manager, InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(manager);
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);

            // Example: with family 5 registered family-wide and family 5 subfamily 2 registered at
            // a higher priority, an entry of 5/2 gets the subfamily creator and an entry of 5/3
            // falls back to the family-wide one.
            InstrumentFactoryContext context = FindContext((uint)entry.InstrumentInfo.FamilyType, (uint)entry.InstrumentInfo.SubfamilyType);

            // If there is a registered instrument class for this hardware entry
            // then create an instance.

            if (context != null)
                return context.Creator(manager, entry);

            // When no registration matches, the method returns null rather than throwing, and it
            // does not consult the generic list.
            return null;
        }

        public Instrument GetGenericInstrumentInstance(InstrumentManager manager, InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(manager);
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);

            // The entry's family is ignored; the generic registration with the highest priority
            // value wins.
            InstrumentFactoryContext context = (from f in factoriesGeneric orderby (int)f.Priority descending select f).FirstOrDefault();

            if (context == null)
                return null;

            return context.Creator(manager, entry);
        }

        private InstrumentFactoryContext FindContext(FamilyType family, SubfamilyType subfamily)
        {
            Guard.ThrowArgumentNullException(family);

            return FindContext(family.Id, (subfamily != null ? subfamily.Id : new uint?()));
        }

        /// <summary>
        /// Candidates are family-wide or exact-subfamily matches. OrderByDescending is stable, so
        /// among equal priorities the one registered first wins.
        /// </summary>
        private InstrumentFactoryContext FindContext(uint family, uint? subfamily)
        {
            // If there are no implementations then we have found nothing.

            return (from f in factories
                    where IsContext(f, family, subfamily)
                    orderby (int)f.Priority descending select f).FirstOrDefault();
        }

        private InstrumentFactoryContext FindContext(FamilyType family, SubfamilyType subfamily, InstrumentFactoryPriority priority)
        {
            Guard.ThrowArgumentNullException(family);

            return FindContext(family.Id, (subfamily != null ? subfamily.Id : new uint?()), priority);
        }

        /// <summary>
        /// Exact-key match used for duplicate detection. Subfamilies compare as nullable values, so
        /// null equals only null, and priority is matched rather than ranked.
        /// </summary>
        private InstrumentFactoryContext FindContext(uint family, uint? subfamily, InstrumentFactoryPriority priority)
        {
            // If there are no implementations then we have found nothing.

            return (from f in factories
                    where f.FamilyType != null && f.FamilyType.Id == family && (f.SubfamilyType != null ? f.SubfamilyType.Id : new uint?()) == subfamily && f.Priority.Equals(priority)
                    select f).FirstOrDefault();
        }

        /// <summary>
        /// Decides whether one registration serves the requested family and subfamily; a null
        /// requested subfamily matches only family-wide registrations.
        /// </summary>
        private bool IsContext(InstrumentFactoryContext context, uint family, uint? subfamily)
        {
            if (context == null || context.FamilyType == null)
                return false;

            // If the context's family does not equal the requested family then it is not a match.
            if (context.FamilyType.Id != family)
                return false;

            // If the context's subfamily is null then it doesn't participate in subfamily resolution.

            if (context.SubfamilyType == null)
                return true;

            // Otherwise we match the subfamily.
            if (subfamily != null && context.SubfamilyType != null && subfamily.Value == context.SubfamilyType.Id)
                return true;

            // Reached when the registration names a subfamily and the request has none or a
            // different one.
            return false;
        }
    }
}
