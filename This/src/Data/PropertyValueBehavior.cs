using System.Collections.Generic;

namespace This.Data
{
    /// <summary>
    /// Describe el comportamiento de la edición del valor.
    /// </summary>
    internal class PropertyValueBehavior
    {
        /// <summary>
        /// The lists are created lazily, so null means none has been added yet. The Has properties
        /// test for null and not for emptiness, so merely reading a list getter makes its Has
        /// property true.
        /// </summary>
        private List<IPropertyValidator> validators;
        private List<IPropertyValidator> validatorsWithReject;
        private List<IPropertyNotifyChange> changeCallbacks;

        /// <summary>
        /// Obtiene el convertidor de valor.
        /// </summary>
        public PropertyValueConverter ValueConverter { get; set; }

        /// <summary>
        /// Obtiene un valor que determina si se ha descrito al menos un validador.
        /// </summary>
        public bool HasValidators { get { return validators != null; } }

        /// <summary>
        /// Obtiene una lista de validadores.
        /// </summary>
        public List<IPropertyValidator> Validators
        {
            get
            {
                if (validators == null)
                {
                    validators = new List<IPropertyValidator>();
                }
                return validators;
            }
        }

        /// <summary>
        /// Obtiene una lista de opciones para notificar cambios en el objeto.
        /// </summary>
        public List<IPropertyNotifyChange> ChangeCallbacks
        {
            get
            {
                if (changeCallbacks == null)
                {
                    changeCallbacks = new List<IPropertyNotifyChange>();
                }
                return changeCallbacks;
            }
        }

        public bool HasChangeCallbacks
        {
            get
            {
                return changeCallbacks != null;
            }
        }

        /// <summary>
        /// Obtiene un valor que indica si solo si se ha agregado al menos una
        /// regla de validación que rechaza posibles valoes durante la asignación.
        /// </summary>
        public bool HasValidatorsWithReject { get { return validatorsWithReject != null; } }

        /// <summary>
        /// Obtiene una lista de validadores que rechazan posibles valores
        /// durante la asignación.
        /// </summary>
        public List<IPropertyValidator> ValidatorsWithReject
        {
            get
            {
                if (validatorsWithReject == null)
                {
                    validatorsWithReject = new List<IPropertyValidator>();
                }
                return validatorsWithReject;
            }
        }
    }
}
