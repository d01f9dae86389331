/*
 * Exposes a block of named text values as static, read-only string properties of
 * PhysicalDeviceDictionaryResources. Each getter asks the class's ResourceManager member for the
 * entry whose name matches the property, passing resourceCulture as the culture. None of these
 * properties holds a value, so every read does a fresh lookup, and the result reflects whatever
 * resource data and culture setting apply at that moment. The only shared state is ResourceManager
 * and resourceCulture, which these getters read but never write, so callers need no particular
 * call order. The properties are listed in ordinal string order of their names, not in numeric
 * order of their suffixes.
 */
namespace Lorvenex.Data.Properties {
    public partial class PhysicalDeviceDictionaryResources {
        
        /// <summary>
        /// The property has a getter, no setter and no backing field, so callers cannot replace the
        /// text through it. What it returns can change only if the resource data behind
        /// ResourceManager changes or the value in resourceCulture changes. The numeric suffix is
        /// simply part of the identifier; no code here computes anything from it.
        /// </summary>
        public static string DeviceScaleParameter_1573 {
            get {
                // The string literal is the only link between this property and its stored entry,
                // and it must match the stored resource name exactly. If someone renames the
                // property but not the literal, or the reverse, the code still compiles, but the
                // getter then asks for a name the resource data may not contain. Keeping the
                // literal equal to the property name, as every getter here does, makes such a
                // mismatch easy to spot.
                return ResourceManager.GetString("DeviceScaleParameter_1573", resourceCulture);
            }
        }
        
        /// <summary>
        /// Both arguments to GetString are fixed for this property: a constant key and the shared
        /// resourceCulture. So two reads of DeviceScaleParameter_1574 can return different strings
        /// only if resourceCulture or the underlying resources changed between the reads.
        /// </summary>
        public static string DeviceScaleParameter_1574 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1574", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter is static and reads only static members, so it needs no instance of the
        /// class. Every caller shares one ResourceManager and one resourceCulture, and a change to
        /// resourceCulture affects what every later read returns, for every caller at once.
        /// </summary>
        public static string DeviceScaleParameter_1575 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1575", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned string goes straight back to the caller without trimming, formatting or
        /// checks. Any placeholders, whitespace or markup in the stored text therefore reach the
        /// caller unchanged, and filling or cleaning them is the caller's job.
        /// </summary>
        public static string DeviceScaleParameter_1576 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1576", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1577 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1577", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1578 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1578", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last of the four-digit names beginning with 157 in this stretch. The next
        /// property is the three-digit _158 rather than _1580, because the list follows string
        /// order, explained at the next property.
        /// </summary>
        public static string DeviceScaleParameter_1579 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1579", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_158 sits between _1579 and _1580 because the names are ordered as
        /// strings, not as numbers. Comparing "1579" with "158", the first two characters match and
        /// '7' sorts before '8', so 1579 comes first. Comparing "158" with "1580", "158" is a
        /// prefix of the longer name, so the shorter one sorts first. To keep the list consistent,
        /// place any new property by the same rule.
        /// </summary>
        public static string DeviceScaleParameter_158 {
            get {
                // GetString compares the key as a whole name. "DeviceScaleParameter_158" and
                // "DeviceScaleParameter_1580" are therefore separate entries, even though one name
                // is the start of the other; the lookup never falls back from a missing longer
                // name to a shorter one.
                return ResourceManager.GetString("DeviceScaleParameter_158", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four-digit run resumes here, right after the three-digit _158 and its prefix-based
        /// position. Apart from its key, this getter is identical to its neighbours.
        /// </summary>
        public static string DeviceScaleParameter_1580 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1580", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1581 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1581", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1582 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1582", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1583 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1583", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1584 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1584", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1585 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1585", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1586 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1586", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1587 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1587", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1588 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1588", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1589 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1589", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_159 follows _1589 by the same ordinal rule: "1589" and "159" agree
        /// on their first two characters, and '8' sorts before '9' at the third. It then precedes
        /// _1590 because "159" is a prefix of "1590".
        /// </summary>
        public static string DeviceScaleParameter_159 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_159", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter looks up its value each time it is read. A caller that reads it many times
        /// in a tight loop can store the result in a local variable to avoid repeated lookups, at
        /// the cost of not seeing a culture change that happens during the loop.
        /// </summary>
        public static string DeviceScaleParameter_1590 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1590", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1591 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1591", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1592 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1592", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1593 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1593", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1594 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1594", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1595 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1595", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1596 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1596", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1597 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1597", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1598 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1598", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_1599 closes the names beginning with 15. The next property is _16,
        /// not _1600, because "1599" and "16" differ at the second character and '5' sorts before
        /// '6'.
        /// </summary>
        public static string DeviceScaleParameter_1599 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1599", resourceCulture);
            }
        }
        
        /// <summary>
        /// At two digits, this is the shortest suffix so far. It comes before _160 and every other
        /// name starting with 16, since a string that is a prefix of another sorts ahead of it. Its
        /// getter works exactly like the longer-named ones.
        /// </summary>
        public static string DeviceScaleParameter_16 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_16", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_160 comes after _16 because of the prefix rule, and before _1600
        /// for the same reason. A name and its one-character extensions, such as 16, 160 and 1600,
        /// always appear in that order.
        /// </summary>
        public static string DeviceScaleParameter_160 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_160", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four-digit names beginning with 160 follow here. The key literal again repeats the
        /// property name exactly, which is what lets the getter find its entry.
        /// </summary>
        public static string DeviceScaleParameter_1600 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1600", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1601 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1601", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1602 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1602", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1603 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1603", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1604 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1604", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1605 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1605", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1606 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1606", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1607 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1607", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1608 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1608", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1609 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1609", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_161 follows _1609 because "1609" and "161" first differ at the
        /// third character, where '0' sorts before '1'. It then precedes _1610 through the prefix
        /// rule.
        /// </summary>
        public static string DeviceScaleParameter_161 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_161", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1610 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1610", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1611 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1611", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1612 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1612", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1613 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1613", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1614 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1614", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1615 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1615", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1616 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1616", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1617 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1617", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1618 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1618", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1619 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1619", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adjacent properties with neighbouring suffixes, such as _1619 and _1620, are independent
        /// lookups. Neither getter reads the other or shares any result with it, so changing one
        /// entry's text has no effect on the other's output.
        /// </summary>
        public static string DeviceScaleParameter_1620 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1620", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1621 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1621", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1622 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1622", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1623 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1623", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1624 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1624", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1625 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1625", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1626 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1626", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1627 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1627", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1628 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1628", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1629 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1629", resourceCulture);
            }
        }
        
        /// <summary>
        /// The culture argument is read from resourceCulture at each call, not captured when the
        /// class is loaded. If resourceCulture changes while the program runs, the next read of
        /// this property is resolved against the new value.
        /// </summary>
        public static string DeviceScaleParameter_1630 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1630", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1631 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1631", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1632 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1632", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1633 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1633", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1634 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1634", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1635 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1635", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1636 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1636", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1637 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1637", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1638 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1638", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1639 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1639", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every getter in this class follows the same pattern: one key literal and one call. A
        /// wrong key literal in one property affects only that property and leaves all the others
        /// working.
        /// </summary>
        public static string DeviceScaleParameter_1640 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1640", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1641 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1641", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1642 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1642", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1643 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1643", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1644 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1644", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1645 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1645", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1646 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1646", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1647 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1647", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1648 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1648", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1649 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1649", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property is static, so it can be read from any code that can see the class, with no
        /// setup call beforehand. All it depends on is that ResourceManager and resourceCulture are
        /// in a usable state when it is read.
        /// </summary>
        public static string DeviceScaleParameter_1650 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1650", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1651 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1651", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1652 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1652", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1653 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1653", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1654 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1654", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1655 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1655", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1656 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1656", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1657 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1657", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1658 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1658", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1659 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1659", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the getter returns whatever GetString yields, this property behaves exactly like
        /// a direct GetString call with the same name and culture. The property adds a compile-time
        /// name for the key and nothing else.
        /// </summary>
        public static string DeviceScaleParameter_1660 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1660", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1661 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1661", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1662 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1662", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1663 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1663", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1664 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1664", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1665 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1665", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1666 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1666", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1667 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1667", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1668 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1668", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1669 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1669", resourceCulture);
            }
        }
        
        /// <summary>
        /// When adding an entry next to this one, copy the pattern exactly. Use the same name in
        /// the property and the literal, pass resourceCulture as the second argument, and place the
        /// property by ordinal string order, not numeric order.
        /// </summary>
        public static string DeviceScaleParameter_1670 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1670", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1671 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1671", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1672 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1672", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1673 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1673", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1674 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1674", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1675 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1675", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1676 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1676", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1677 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1677", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1678 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1678", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1679 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1679", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter takes no locks and changes no fields, so concurrent reads of this and other
        /// properties do not interfere with each other here. What they see beyond that depends on
        /// the shared ResourceManager and resourceCulture members.
        /// </summary>
        public static string DeviceScaleParameter_1680 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1680", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1681 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1681", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1682 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1682", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1683 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1683", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1684 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1684", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1685 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1685", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1686 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1686", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1687 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1687", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1688 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1688", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1689 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1689", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_169 sits after _1689 because "1689" and "169" agree on "16", and at
        /// the third character '8' sorts before '9'. It precedes _1690 because "169" is a prefix of
        /// "1690".
        /// </summary>
        public static string DeviceScaleParameter_169 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_169", resourceCulture);
            }
        }
        
        /// <summary>
        /// The names beginning with 169 continue after the three-digit _169. The key literal must
        /// keep the full four digits; dropping one would silently point this getter at the _169
        /// entry instead.
        /// </summary>
        public static string DeviceScaleParameter_1690 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1690", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1691 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1691", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1692 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1692", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1693 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1693", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1694 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1694", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1695 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1695", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1696 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1696", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1697 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1697", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1698 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1698", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_1699 is the last name beginning with 16. String order moves next to
        /// _17, because "1699" and "17" differ at the second character and '6' sorts before '7'.
        /// </summary>
        public static string DeviceScaleParameter_1699 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1699", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two-digit _17 opens the names beginning with 17. By the prefix rule it precedes
        /// _170, which in turn precedes _1700.
        /// </summary>
        public static string DeviceScaleParameter_17 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_17", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_170 shows the prefix rule for a three-digit name: it comes after
        /// _17 and before _1700. Its lookup key is unrelated to either of those names.
        /// </summary>
        public static string DeviceScaleParameter_170 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_170", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four-digit names beginning with 170 start here and run up to _1709. After that,
        /// string order inserts _171 ahead of _1710.
        /// </summary>
        public static string DeviceScaleParameter_1700 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1700", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1701 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1701", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1702 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1702", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1703 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1703", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1704 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1704", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1705 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1705", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1706 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1706", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1707 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1707", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1708 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1708", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1709 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1709", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_171 comes after _1709 because "1709" and "171" first differ at the
        /// third character, where '0' sorts before '1'. This is the same placement seen for _161
        /// after _1609.
        /// </summary>
        public static string DeviceScaleParameter_171 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_171", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1710 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1710", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1711 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1711", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1712 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1712", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1713 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1713", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1714 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1714", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1715 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1715", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1716 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1716", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1717 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1717", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1718 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1718", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1719 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1719", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_172 follows _1719 by the same third-character comparison ('1'
        /// before '2'). It heads the names beginning with 172.
        /// </summary>
        public static string DeviceScaleParameter_172 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_172", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1720 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1720", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1721 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1721", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1722 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1722", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1723 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1723", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1724 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1724", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1725 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1725", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1726 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1726", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1727 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1727", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1728 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1728", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1729 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1729", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_173 follows _1729 because '2' sorts before '3' at the third
        /// character. Each three-digit name in this region sits just ahead of the four-digit names
        /// that start with it.
        /// </summary>
        public static string DeviceScaleParameter_173 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_173", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1730 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1730", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1731 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1731", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1732 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1732", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1733 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1733", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1734 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1734", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1735 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1735", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1736 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1736", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1737 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1737", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1738 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1738", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1739 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1739", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_174 comes after _1739 because '3' sorts before '4' at the third
        /// character. It precedes _1740 by the prefix rule.
        /// </summary>
        public static string DeviceScaleParameter_174 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_174", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1740 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1740", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1741 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1741", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1742 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1742", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1743 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1743", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1744 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1744", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1745 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1745", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1746 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1746", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1747 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1747", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1748 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1748", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1749 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1749", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_175 follows _1749 because '4' sorts before '5' at the third
        /// character. The four-digit names beginning with 175 follow it.
        /// </summary>
        public static string DeviceScaleParameter_175 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_175", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, this getter returns a string reference and performs no
        /// conversion. Callers that need a number or other typed value from this text must parse it
        /// themselves and handle any parse failure.
        /// </summary>
        public static string DeviceScaleParameter_1750 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1750", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1751 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1751", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1752 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1752", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1753 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1753", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1754 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1754", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1755 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1755", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1756 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1756", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1757 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1757", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1758 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1758", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1759 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1759", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_1760 directly follows _1759 in string order. Its getter is
        /// identical to the rest apart from the key literal.
        /// </summary>
        public static string DeviceScaleParameter_1760 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1760", resourceCulture);
            }
        }
        
        /// <summary>
        /// DeviceScaleParameter_1761 is the last property in this block. Any new name that sorts
        /// after "1761" as a string should be added below it to keep the ordinal order.
        /// </summary>
        public static string DeviceScaleParameter_1761 {
            get {
                // This is the final lookup in the block, using the same shared culture argument as
                // all the others. A change to resourceCulture therefore affects this property
                // together with every property above it, never just one of them.
                return ResourceManager.GetString("DeviceScaleParameter_1761", resourceCulture);
            }
        }
    }
}
