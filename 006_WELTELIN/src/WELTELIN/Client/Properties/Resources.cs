/*
 * Exposes images and icons embedded in the assembly as typed static properties. Every property
 * asks one shared ResourceManager, created on first use for the
 * WELTELIN.Client.Properties.Resources base name, for an object by its key. It then casts that
 * object to Bitmap or Icon. Each lookup passes the culture held in the static Culture property, so
 * setting it once changes which localized resource set all later reads use; left null, the current
 * UI culture decides. Nothing in these getters caches the returned images, so each read goes back
 * to the manager.
 */
namespace WELTELIN.Client.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {
        /// <summary>
        /// Stays null until the ResourceManager getter is first read; the properties reach the
        /// manager through that getter, not this field.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Passed to every GetObject call; null by default, which makes the manager use
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// All members are static, so no instance is needed; the internal constructor keeps code
        /// outside this assembly from creating one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        /// Creates the manager on the first read and returns that same instance afterwards. The
        /// base name must match the embedded resource name; a mismatch is not detected here but
        /// makes the first GetObject throw MissingManifestResourceException.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WELTELIN.Client.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Because the field is static, setting this affects every later property read in the
        /// process; assigning null restores the UI-culture fallback.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Same lookup as the other properties, written as one expression; a missing key makes
        /// GetObject return null, which the cast passes through as null.
        /// </summary>
        public static global::System.Drawing.Bitmap AboutBackground
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AboutBackground", resourceCulture)));
            }
        }

        /// <summary>
        /// If the entry stored under "about" holds a type other than Bitmap, the direct cast throws
        /// InvalidCastException instead of returning null.
        /// </summary>
        public static global::System.Drawing.Bitmap about
        {
            get
            {
                object obj = ResourceManager.GetObject("about", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The manager is built with default settings, so key matching is case-sensitive and "Add"
        /// here and "add1" below are separate entries.
        /// </summary>
        public static global::System.Drawing.Bitmap Add
        {
            get
            {
                object obj = ResourceManager.GetObject("Add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// A different entry from Add; replacing either image in the resource file leaves the other
        /// unchanged.
        /// </summary>
        public static global::System.Drawing.Bitmap add1
        {
            get
            {
                object obj = ResourceManager.GetObject("add1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Returns null when no searched resource set has an "arrow_r" entry, so a control given
        /// this value shows no image.
        /// </summary>
        public static global::System.Drawing.Bitmap arrow_r
        {
            get
            {
                object obj = ResourceManager.GetObject("arrow_r", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Read with the current Culture; a culture-specific resource set that lacks this key falls
        /// back to the neutral resources.
        /// </summary>
        public static global::System.Drawing.Bitmap arrow_up
        {
            get
            {
                object obj = ResourceManager.GetObject("arrow_up", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Each read performs a new GetObject call; store the result in a variable when it is used
        /// many times in a loop.
        /// </summary>
        public static global::System.Drawing.Bitmap arrows_left_right
        {
            get
            {
                object obj = ResourceManager.GetObject("arrows_left_right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The getter passes the key as a string literal, so renaming the property does not change
        /// which entry is read.
        /// </summary>
        public static global::System.Drawing.Bitmap arrows3
        {
            get
            {
                object obj = ResourceManager.GetObject("arrows3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The key keeps the spelling "BackGraundImage"; changing the string without renaming the
        /// entry in the resource file makes this return null.
        /// </summary>
        public static global::System.Drawing.Bitmap BackGraundImage
        {
            get
            {
                object obj = ResourceManager.GetObject("BackGraundImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Cast to Icon, not Bitmap; the stored entry must be an icon or the cast throws.
        /// </summary>
        public static global::System.Drawing.Icon book_close
        {
            get
            {
                object obj = ResourceManager.GetObject("book_close", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// Icon and Bitmap are not interchangeable, so using this where a Bitmap is expected needs
        /// a conversion such as Icon.ToBitmap.
        /// </summary>
        public static global::System.Drawing.Icon book_open
        {
            get
            {
                object obj = ResourceManager.GetObject("book_open", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// The getter does no resizing; the Icon comes back as stored in the resource.
        /// </summary>
        public static global::System.Drawing.Icon bookBig
        {
            get
            {
                object obj = ResourceManager.GetObject("bookBig", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// The key is all lower case, unlike bookBig, and the lookup must match that exact casing.
        /// </summary>
        public static global::System.Drawing.Icon booksmall
        {
            get
            {
                object obj = ResourceManager.GetObject("booksmall", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// No setter exists; a different image requires changing the embedded resource, not
        /// assigning here.
        /// </summary>
        public static global::System.Drawing.Bitmap calculator_blue
        {
            get
            {
                object obj = ResourceManager.GetObject("calculator_blue", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Capitalized key "Calendar"; "calendar_alt" below is a separate entry, not a culture
        /// variant, since variants differ by resource set rather than by key.
        /// </summary>
        public static global::System.Drawing.Bitmap Calendar
        {
            get
            {
                object obj = ResourceManager.GetObject("Calendar", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap calendar_alt
        {
            get
            {
                object obj = ResourceManager.GetObject("calendar_alt", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Changing Culture between two reads can return different images for the same key if
        /// localized sets contain it.
        /// </summary>
        public static global::System.Drawing.Bitmap cam
        {
            get
            {
                object obj = ResourceManager.GetObject("cam", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Keeps no state of its own; only the shared manager and culture fields are involved in
        /// the lookup.
        /// </summary>
        public static global::System.Drawing.Bitmap category_add
        {
            get
            {
                object obj = ResourceManager.GetObject("category_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap chat
        {
            get
            {
                object obj = ResourceManager.GetObject("chat", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// First of four circle_ entries (blue, green, orange, red), each read by its own key.
        /// </summary>
        public static global::System.Drawing.Bitmap circle_blue
        {
            get
            {
                object obj = ResourceManager.GetObject("circle_blue", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap circle_green
        {
            get
            {
                object obj = ResourceManager.GetObject("circle_green", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap circle_orange
        {
            get
            {
                object obj = ResourceManager.GetObject("circle_orange", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Last of the circle_ entries; adding a colour needs a new resource entry plus a new
        /// property with a matching key string.
        /// </summary>
        public static global::System.Drawing.Bitmap circle_red
        {
            get
            {
                object obj = ResourceManager.GetObject("circle_red", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The key includes the digit 4, and the getter matches the full string exactly.
        /// </summary>
        public static global::System.Drawing.Bitmap Clock4
        {
            get
            {
                object obj = ResourceManager.GetObject("Clock4", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Looked up under "collapsed"; the "expanded" key has its own property further down, and
        /// each is fetched independently.
        /// </summary>
        public static global::System.Drawing.Bitmap collapsed
        {
            get
            {
                object obj = ResourceManager.GetObject("collapsed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap comment
        {
            get
            {
                object obj = ResourceManager.GetObject("comment", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap comment_reply
        {
            get
            {
                object obj = ResourceManager.GetObject("comment_reply", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// First of three delete entries (Delete, delete1, DeleteRed); case-sensitive keys keep
        /// Delete and delete1 from colliding.
        /// </summary>
        public static global::System.Drawing.Bitmap Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap delete1
        {
            get
            {
                object obj = ResourceManager.GetObject("delete1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap DeleteRed
        {
            get
            {
                object obj = ResourceManager.GetObject("DeleteRed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap DocumentPrintPreview
        {
            get
            {
                object obj = ResourceManager.GetObject("DocumentPrintPreview", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap draw
        {
            get
            {
                object obj = ResourceManager.GetObject("draw", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap empty
        {
            get
            {
                object obj = ResourceManager.GetObject("empty", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap expanded
        {
            get
            {
                object obj = ResourceManager.GetObject("expanded", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// One of the Icon entries among the Bitmaps; the declared return type must follow the type
        /// stored in the resource file.
        /// </summary>
        public static global::System.Drawing.Icon file_find
        {
            get
            {
                object obj = ResourceManager.GetObject("file_find", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        public static global::System.Drawing.Bitmap files_image
        {
            get
            {
                object obj = ResourceManager.GetObject("files_image", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Floppy_64
        {
            get
            {
                object obj = ResourceManager.GetObject("Floppy_64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap help_empty
        {
            get
            {
                object obj = ResourceManager.GetObject("help_empty", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap info
        {
            get
            {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// A separate key from info; the lookup matches whole keys only, so a shared prefix has no
        /// effect.
        /// </summary>
        public static global::System.Drawing.Bitmap infoAdd
        {
            get
            {
                object obj = ResourceManager.GetObject("infoAdd", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap lamp
        {
            get
            {
                object obj = ResourceManager.GetObject("lamp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap lock_green
        {
            get
            {
                object obj = ResourceManager.GetObject("lock_green", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Magnifier2
        {
            get
            {
                object obj = ResourceManager.GetObject("Magnifier2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap minus
        {
            get
            {
                object obj = ResourceManager.GetObject("minus", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Icon typed; the two _i keys in this class, minus_i and ok_i, are both cast to Icon,
        /// while minus is a Bitmap.
        /// </summary>
        public static global::System.Drawing.Icon minus_i
        {
            get
            {
                object obj = ResourceManager.GetObject("minus_i", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        /// Three ok entries exist: ok and ok1 as Bitmap, ok_i as Icon; each is a separate lookup.
        /// </summary>
        public static global::System.Drawing.Bitmap ok
        {
            get
            {
                object obj = ResourceManager.GetObject("ok", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Icon ok_i
        {
            get
            {
                object obj = ResourceManager.GetObject("ok_i", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        public static global::System.Drawing.Bitmap ok1
        {
            get
            {
                object obj = ResourceManager.GetObject("ok1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap playlist_add
        {
            get
            {
                object obj = ResourceManager.GetObject("playlist_add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The key contains a double underscore; the literal must keep both underscores to find the
        /// entry.
        /// </summary>
        public static global::System.Drawing.Bitmap Plus__Orange
        {
            get
            {
                object obj = ResourceManager.GetObject("Plus__Orange", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap remove
        {
            get
            {
                object obj = ResourceManager.GetObject("remove", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// A different key from remove; the trailing digit is part of the string that is matched.
        /// </summary>
        public static global::System.Drawing.Bitmap remove2
        {
            get
            {
                object obj = ResourceManager.GetObject("remove2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Save
        {
            get
            {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Save and Save1 are distinct keys; swapping them in callers changes which stored image
        /// appears.
        /// </summary>
        public static global::System.Drawing.Bitmap Save1
        {
            get
            {
                object obj = ResourceManager.GetObject("Save1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap schedule
        {
            get
            {
                object obj = ResourceManager.GetObject("schedule", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Share
        {
            get
            {
                object obj = ResourceManager.GetObject("Share", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// First of three show_ entries, each a Bitmap read by its own key.
        /// </summary>
        public static global::System.Drawing.Bitmap show_items_with_errors
        {
            get
            {
                object obj = ResourceManager.GetObject("show_items_with_errors", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap show_months_errors
        {
            get
            {
                object obj = ResourceManager.GetObject("show_months_errors", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap show_warnings
        {
            get
            {
                object obj = ResourceManager.GetObject("show_warnings", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The first read of any property, this one included, also constructs the shared
        /// ResourceManager if nothing else has yet.
        /// </summary>
        public static global::System.Drawing.Bitmap SplashScreen
        {
            get
            {
                object obj = ResourceManager.GetObject("SplashScreen", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap symbol_multiplication
        {
            get
            {
                object obj = ResourceManager.GetObject("symbol_multiplication", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap talk
        {
            get
            {
                object obj = ResourceManager.GetObject("talk", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap undo_green
        {
            get
            {
                object obj = ResourceManager.GetObject("undo_green", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Counterpart key to lock_green; both are plain Bitmap lookups with no link between them
        /// in code.
        /// </summary>
        public static global::System.Drawing.Bitmap unlock_green
        {
            get
            {
                object obj = ResourceManager.GetObject("unlock_green", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Last property in the class; adding an image means adding a resource entry and a getter
        /// like this one with the same key string.
        /// </summary>
        public static global::System.Drawing.Bitmap view_process_all_tree
        {
            get
            {
                object obj = ResourceManager.GetObject("view_process_all_tree", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
