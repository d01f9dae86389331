/*
 * Describes a chain of standards as an ordered list of parts, from the farthest ancestor down to
 * the descendants. Each part holds one standard, except the last part, which may hold several. The
 * constructor checks this shape and finds the single part that marks a current standard. It then
 * precomputes ancestor lists, nearest ancestor first, and descendant lists in part order.
 * GetAllStandards and GetAncestorsWithCurrent are lazy queries over the same parts list, so they
 * reflect the parts as they are when enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model
{
    public class StandardFascadeCursor
    {
        public List<StandardFascadeCursorPart> Parts { get; private set; }

        public List<Standard> Ancestor { get; private set; }
        public List<Standard> AncestorWithCurrent { get; private set; }

        public List<Standard> Descendants { get; private set; }
        public List<Standard> DescendantsWithCurrent { get; private set; }

        public Standard CurrentStandard { get; private set; }
        public Standard DirectAncestor { get; private set; }

        public StandardFascadeCursorPart CurrentPart { get; private set; }

        /// <summary>
        /// The constructor requires at least one part, exactly one standard in every part except
        /// the last, and exactly one part with a CurrentStandard. If any of these fails it throws
        /// ArgumentException.
        /// </summary>
        public StandardFascadeCursor(params StandardFascadeCursorPart[] parts)
        {
            Parts = new List<StandardFascadeCursorPart>(parts);
            if (Parts.Count == 0)
            {
                throw new ArgumentException("Minimum one fascade part required.");
            }

            var lastPart = Parts.Last();
            if (lastPart.Standards.Count < 0)
            {
                throw new ArgumentException("Minimum one standard required in part.");
            }

            if (Parts.Where(p => p != lastPart && p.Standards.Count != 1).Count() != 0)
            {
                throw new ArgumentException("Multiple standard only allowed in last fascade part.");
            }

            var currentParts = Parts.Where(p => p.CurrentStandard != null);
            if (currentParts.Count() != 1)
            {
                throw new ArgumentException("Need exact one current part.");
            }

            CurrentPart = currentParts.First();
            CurrentStandard = CurrentPart.CurrentStandard;

            var currentIndex = Parts.IndexOf(CurrentPart);
            // Example with parts [A], [B], [C current], [D], [E1, E2]: currentIndex is 2, and
            // Ancestor becomes [B, A] after the reverse. DirectAncestor is then B and
            // AncestorWithCurrent is [C, B, A].
            Ancestor = Parts.GetRange(0, currentIndex).SelectMany(p => p.Standards, (p, s) => s).ToList();
            Ancestor.Reverse();

            // This is null when the current part is the first part.
            DirectAncestor = Ancestor.FirstOrDefault();

            AncestorWithCurrent = new List<Standard>(Ancestor);
            AncestorWithCurrent.Insert(0, CurrentStandard);

            // Continuing the example, the range starts at 3 with length max(0, 5 - 1 - 2) = 2.
            // That gives Descendants [D, E1, E2] and DescendantsWithCurrent [C, D, E1, E2]. Other
            // standards that share the current part appear in neither list.
            Descendants = Parts.GetRange(currentIndex + 1, System.Math.Max(0, Parts.Count - 1 - currentIndex)).SelectMany(p => p.Standards, (p, s) => s).ToList();

            DescendantsWithCurrent = new List<Standard>(Descendants);
            DescendantsWithCurrent.Insert(0, CurrentStandard);
        }

        public IEnumerable<Standard> GetAllStandards()
        {
            return Parts.SelectMany(p => p.Standards);
        }

        /// <summary>
        /// Walks the parts from last to first and yields nothing until it finds a part containing
        /// current. It then yields current and every standard of the earlier parts, nearest first.
        /// Other standards in current's own part are skipped, and a current that is not found gives
        /// an empty sequence.
        /// </summary>
        public IEnumerable<Standard> GetAncestorsWithCurrent(Standard current)
        {
            if (Parts.Count == 0)
            {
                yield break;
            }

            var yes = false;
            for (int i = Parts.Count - 1; i >= 0; i--)
            {
                var part = Parts[i];

                if (yes == false)
                {
                    yes = part.Standards.Contains(current);
                    if (yes)
                    {
                        yield return current;
                    }
                }
                else
                {
                    foreach (var part_standard in part.Standards)
                    {
                        yield return part_standard;
                    }
                }

            }
        }
    }

    /// <summary>
    /// One level of the cursor. Standards is always a fresh copy of the input. CurrentStandard is
    /// set only by the constructor that takes a contained current standard, or by passing
    /// isCurrentStandard as true.
    /// </summary>
    public class StandardFascadeCursorPart
    {
        public Standard CurrentStandard { get; private set; }
        public List<Standard> Standards { get; private set; }

        public StandardFascadeCursorPart(IEnumerable<Standard> standards)
        {
            if (standards == null)
            {
                throw new ArgumentNullException(nameof(standards));
            }

            Standards = new List<Standard>(standards);
        }

        public StandardFascadeCursorPart(IEnumerable<Standard> standards, Standard currentStandard)
        {
            if (standards == null)
            {
                throw new ArgumentNullException(nameof(standards));
            }

            if (currentStandard == null)
            {
                throw new ArgumentNullException(nameof(currentStandard));
            }

            Standards = new List<Standard>(standards);
            if (Standards.Contains(currentStandard) == false)
            {
                throw new ArgumentOutOfRangeException(nameof(currentStandard));
            }

            CurrentStandard = currentStandard;
        }

        public StandardFascadeCursorPart(Standard standard)
        {
            if (standard == null)
            {
                throw new ArgumentNullException(nameof(standard));
            }

            Standards = new List<Standard>();
            Standards.Add(standard);
        }

        public StandardFascadeCursorPart(Standard standard, bool isCurrentStandard)
        {
            if (standard == null)
            {
                throw new ArgumentNullException(nameof(standard));
            }

            Standards = new List<Standard>();
            Standards.Add(standard);

            if (isCurrentStandard)
            {
                CurrentStandard = standard;
            }
        }
    }
}
