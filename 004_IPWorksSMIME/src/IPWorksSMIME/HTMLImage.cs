/*
 * Wraps a single HTMLImageData record and exposes its file, id and image type as properties that
 * forward to the record's getters and setters. A CoreException raised by a setter is rethrown as
 * IPWorksSMIMEException, wrapping the original. The internal constructor and Unwrap let
 * HTMLImageList store the bare data and build wrappers around it without copying. As a result,
 * edits made through a wrapper taken from that list change the stored element itself.
 */
using CoreException = nsoftware.core.ipm80o;
using ICustomObjectComponent = nsoftware.core.ipm80d4;
using HTMLImageData = nsoftware.core.ipm80av;
using System;
using System.ComponentModel;
using nsoftware.core;
namespace nsoftware.IPWorksSMIME {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class HTMLImage : ICloneable, IDisposable, ICustomObjectComponent {
        private HTMLImageData obj = null;

        public HTMLImage() { obj = new HTMLImageData(); }

        public HTMLImage(string file) { obj = new HTMLImageData(file); }

        /// <summary>
        /// Shares the given data rather than copying it; HTMLImageList calls this for each element
        /// it returns.
        /// </summary>
        internal HTMLImage(HTMLImageData obj) {
            this.obj = obj;
        }

        internal HTMLImageData Unwrap() {
            return obj;
        }


        [DefaultValue("")]
        public string File {
            get { return obj.GetFile(); }
            set {
                try {
                    obj.SetFile(value);
                }
                catch (CoreException e) {
                    throw new IPWorksSMIMEException(e);
                }
            }
        }

        [DefaultValue("")]
        public string Id {
            get { return obj.GetId(); }
            set {
                try {
                    obj.SetId(value);
                }
                catch (CoreException e) {
                    throw new IPWorksSMIMEException(e);
                }
            }
        }


        [DefaultValue("")]
        public string ImageType {
            get { return obj.GetImageType(); }
            set {
                try {
                    obj.SetImageType(value);
                }
                catch (CoreException e) {
                    throw new IPWorksSMIMEException(e);
                }
            }
        }


        /// <summary>
        /// Disposes the data only when it implements IDisposable, then clears the reference in all
        /// cases. After that, property access and Clone throw NullReferenceException.
        /// </summary>
        public void Dispose() {
            if (obj != null && obj is IDisposable) {
                (((IDisposable)(obj))).Dispose();
            }
            obj = null;
        }

        /// <summary>
        /// The copy gets its own data object from HTMLImageData.Clone instead of sharing this one.
        /// </summary>
        public object Clone() {
            return new HTMLImage((HTMLImageData)obj.Clone());
        }

        /// <summary>
        /// Hidden from editor completion. Forwards to the data when it implements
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
