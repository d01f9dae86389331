/*
 * Defines a singleton UserType listing twenty-two tolerance method values, each with a numeric id
 * and two strings. The static constructor creates the instance first, then the values in id order,
 * and finally registers them in Values in a different order. The value objects are shared between
 * the static properties and Values.
 */
namespace Lorvenex.Data
{
    public class ToleranceMethodeEnum : UserType
    {
        #region Public Static Propertys

        /// <summary>
        /// Assigned only in the static constructor, which runs before any static member is first
        /// read, so it is never seen as null from outside.
        /// </summary>
        public static ToleranceMethodeEnum Instance { get; private set; }

        public static UserTypeValue dEStar { get; private set; }
        public static UserTypeValue dEDIN6175 { get; private set; }
        public static UserTypeValue dEBMW { get; private set; }
        public static UserTypeValue dEValvivia { get; private set; }
        public static UserTypeValue dEGM { get; private set; }
        public static UserTypeValue dEDINmod { get; private set; }
        public static UserTypeValue dEKia { get; private set; }
        public static UserTypeValue dEcmc { get; private set; }
        public static UserTypeValue dEStar94 { get; private set; }
        public static UserTypeValue dE2000 { get; private set; }
        public static UserTypeValue dEDaimler { get; private set; }
        public static UserTypeValue dEFord { get; private set; }
        public static UserTypeValue dEComb { get; private set; }
        public static UserTypeValue dEFCA { get; private set; }
        public static UserTypeValue dEBGW { get; private set; }
        public static UserTypeValue dESGM { get; private set; }
        public static UserTypeValue dEJLR { get; private set; }
        public static UserTypeValue dE94met { get; private set; }
        public static UserTypeValue dESAIC { get; private set; }
        public static UserTypeValue dESBR { get; private set; }
        public static UserTypeValue dELorvitra { get; private set; }
        public static UserTypeValue dEDIN2019 { get; private set; }
        #endregion

        static ToleranceMethodeEnum()
        {
            // Must come before the values: each UserTypeValue below receives Instance as its owner
            // and would get null if this ran later.
            Instance = new ToleranceMethodeEnum();

            // Ids count up from 1 in creation order: dEStar 1, dEDIN6175 2, dEBMW 3, and so on to
            // dEDIN2019 22. Adding or moving a line here renumbers every value after it.
            int ii = 1;

            dEStar = new UserTypeValue(Instance, ii++, "dE*", "dE*");
            dEDIN6175 = new UserTypeValue(Instance, ii++, "dE DIN 6175", "dE");
            dEBMW = new UserTypeValue(Instance, ii++, "D IXVIVAN", "D");
            dEValvivia = new UserTypeValue(Instance, ii++, "dE Valvivia", "dEA");
            dEGM = new UserTypeValue(Instance, ii++, "dE GM", "dEGM");
            dEDINmod = new UserTypeValue(Instance, ii++, "dE DIN mod", "dED");
            dEKia = new UserTypeValue(Instance, ii++, "dE Kia", "dEKia");
            dEcmc = new UserTypeValue(Instance, ii++, "dE cmc", "dE cmc");
            dEStar94 = new UserTypeValue(Instance, ii++, "dE* 94", "dEStar94");
            dE2000 = new UserTypeValue(Instance, ii++, "dE 2000", "dE2000");
            dEDaimler = new UserTypeValue(Instance, ii++, "Daimler", "Daimler");
            dEFord = new UserTypeValue(Instance, ii++, "dE Ford", "Ford");
            dEComb = new UserTypeValue(Instance, ii++, "dE Comb", "dE Comb");
            dEFCA = new UserTypeValue(Instance, ii++, "dE FCA", "dE FCA");
            dEBGW = new UserTypeValue(Instance, ii++, "dE BGW", "dE BGW");
            dESGM = new UserTypeValue(Instance, ii++, "dE SGM", "dE SGM");
            dEJLR = new UserTypeValue(Instance, ii++, "D BRATAVIK", "D BRATAVIK");
            dE94met = new UserTypeValue(Instance, ii++, "dE 94met", "dE 94met");
            dESAIC = new UserTypeValue(Instance, ii++, "dE SAIC", "dE SAIC");
            dESBR = new UserTypeValue(Instance, ii++, "dE SBR", "dE SBR");
            dELorvitra = new UserTypeValue(Instance, ii++, "dE Lorvitra", "Lorvitra");
            dEDIN2019 = new UserTypeValue(Instance, ii++, "dE DIN 6175 2019", "2019");

            // Registration order is not id order. Values starts with dEBMW (id 3), then dEStar
            // (1), dEValvivia (4), dEGM (5) and dEDIN6175 (2), so code that walks Values sees this
            // sequence; each of the 22 values appears exactly once.
            Instance.Values.Add(dEBMW);
            Instance.Values.Add(dEStar);
            Instance.Values.Add(dEValvivia);
            Instance.Values.Add(dEGM);
            Instance.Values.Add(dEDIN6175);
            Instance.Values.Add(dEcmc);
            Instance.Values.Add(dEStar94);
            Instance.Values.Add(dEDaimler);
            Instance.Values.Add(dEDINmod);
            Instance.Values.Add(dEKia);
            Instance.Values.Add(dE2000);
            Instance.Values.Add(dEFord);
            Instance.Values.Add(dEComb);
            Instance.Values.Add(dEFCA);
            Instance.Values.Add(dEBGW);
            Instance.Values.Add(dESGM);
            Instance.Values.Add(dEJLR);
            Instance.Values.Add(dE94met);
            Instance.Values.Add(dESAIC);
            Instance.Values.Add(dESBR);
            Instance.Values.Add(dELorvitra);
            Instance.Values.Add(dEDIN2019);
        }

        /// <summary>
        /// Private, so the instance built by the static constructor is the only one.
        /// </summary>
        private ToleranceMethodeEnum()
            : base(1, "Tolerance Methode", "Tolerance Methode")
        {

        }

    }
}
