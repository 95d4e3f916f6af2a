/*
 * Wraps one MessageRecipientData record and exposes its address, name, options and recipient type
 * as properties. Each getter reads from the record. Each setter writes to it and rethrows a
 * CoreException as IPWorksSMIMEException, wrapping the original. The recipient type crosses to the
 * record as an int and comes back cast to EmailRecipientTypes. MessageRecipientList uses the
 * internal constructor and Unwrap to store the bare record and present it again without copying,
 * so edits through a wrapper taken from that list reach the stored element.
 */
using CoreException = nsoftware.core.ipm80o;
using ICustomObjectComponent = nsoftware.core.ipm80d4;
using MessageRecipientData = nsoftware.core.ipm80er;
using System;
using System.ComponentModel;
using nsoftware.core;
namespace nsoftware.IPWorksSMIME {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MessageRecipient : ICloneable, IDisposable, ICustomObjectComponent {
        private MessageRecipientData obj = null;

        public MessageRecipient() { obj = new MessageRecipientData(); }

        public MessageRecipient(string address) { obj = new MessageRecipientData(address); }

        /// <summary>
        /// recipientType goes to the data as a plain int; this constructor does not check it
        /// against EmailRecipientTypes.
        /// </summary>
        public MessageRecipient(string address, int recipientType) { obj = new MessageRecipientData(address, recipientType); }

        /// <summary>
        /// Holds the given data by reference; MessageRecipientList wraps each element it returns
        /// this way.
        /// </summary>
        internal MessageRecipient(MessageRecipientData obj) {
            this.obj = obj;
        }

        internal MessageRecipientData Unwrap() {
            return obj;
        }


        [DefaultValue("")]
        public string Address {
            get { return obj.GetAddress(); }
            set {
                try {
                    obj.SetAddress(value);
                }
                catch (CoreException e) {
                    throw new IPWorksSMIMEException(e);
                }
            }
        }


        [DefaultValue("")]
        public string Name {
            get { return obj.GetName(); }
            set {
                try {
                    obj.SetName(value);
                }
                catch (CoreException e) {
                    throw new IPWorksSMIMEException(e);
                }
            }
        }


        [DefaultValue("")]
        public string Options {
            get { return obj.GetOptions(); }
            set {
                try {
                    obj.SetOptions(value);
                }
                catch (CoreException e) {
                    throw new IPWorksSMIMEException(e);
                }
            }
        }


        /// <summary>
        /// The data stores the type as an int and the getter casts it back. A stored number with no
        /// matching member therefore comes back as an unnamed enum value rather than raising an
        /// error.
        /// </summary>
        [DefaultValue(EmailRecipientTypes.rtTo)]
        public EmailRecipientTypes RecipientType {
            get { return (EmailRecipientTypes)obj.GetRecipientType(); }
            set {
                try {
                    obj.SetRecipientType((int)value);
                }
                catch (CoreException e) {
                    throw new IPWorksSMIMEException(e);
                }
            }
        }


        /// <summary>
        /// Disposes the data when it is disposable, then clears the reference. After that, every
        /// property and Clone throws NullReferenceException.
        /// </summary>
        public void Dispose() {
            if (obj != null && obj is IDisposable) {
                (((IDisposable)(obj))).Dispose();
            }
            obj = null;
        }

        /// <summary>
        /// The copy holds the data object returned by MessageRecipientData.Clone, not this
        /// instance's data.
        /// </summary>
        public object Clone() {
            return new MessageRecipient((MessageRecipientData)obj.Clone());
        }

        /// <summary>
        /// Hidden from editor completion. Returns the data's answer when it implements
        /// ICustomObjectComponent; otherwise returns an empty array here and false in
        /// GetShouldSerialize.
        /// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string[] GetDescriptiveProps() {
            if (obj is ICustomObjectComponent) {
                return ((ICustomObjectComponent)obj).GetDescriptiveProps();
            }
            else return new string[0];
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool GetShouldSerialize() {
            if (obj is ICustomObjectComponent) {
                return ((ICustomObjectComponent)obj).GetShouldSerialize();
            }
            else return false;
        }
    }
}
