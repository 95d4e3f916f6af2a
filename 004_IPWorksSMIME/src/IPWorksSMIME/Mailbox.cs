/*
 * Wraps one MailboxData record and exposes its flags, name and separator as read-only properties
 * that call the record's getters. The wrapper adds cloning, disposal and designer support around
 * that record. MailboxList uses the internal constructor and Unwrap to switch between wrapper and
 * data without copying.
 */
using System;
using System.ComponentModel;
using nsoftware.core;
using ICustomObjectComponent = nsoftware.core.ipm80d4;
using MailboxData = nsoftware.core.ipm80hd;
namespace nsoftware.IPWorksSMIME {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Mailbox : ICloneable, IDisposable, ICustomObjectComponent {
        private MailboxData obj = null;

        public Mailbox() { obj = new MailboxData(); }

        /// <summary>
        /// Keeps the given data object as is; MailboxList wraps its stored elements this way.
        /// </summary>
        internal Mailbox(MailboxData obj) {
            this.obj = obj;
        }

        internal MailboxData Unwrap() {
            return obj;
        }


        [DefaultValue("")]
        public string Flags {
            get { return obj.GetFlags(); }
        }


        [DefaultValue("")]
        public string Name {
            get { return obj.GetName(); }
        }


        [DefaultValue("")]
        public string Separator {
            get { return obj.GetSeparator(); }
        }


        /// <summary>
        /// Clears the reference after disposing any disposable data, so later property reads and
        /// Clone throw NullReferenceException.
        /// </summary>
        public void Dispose() {
            if (obj != null && obj is IDisposable) {
                (((IDisposable)(obj))).Dispose();
            }
            obj = null;
        }

        public object Clone() {
            return new Mailbox((MailboxData)obj.Clone());
        }

        /// <summary>
        /// Forwards when the data implements ICustomObjectComponent; otherwise returns an empty
        /// array here and false in GetShouldSerialize.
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
