namespace JALRITIA.DORVITEC.Trade.Properties {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALRITIA.DORVITEC.Trade.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap QuotationMaxButton {
            get {
                object obj = ResourceManager.GetObject("QuotationMaxButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap QuotationMinButton {
            get {
                object obj = ResourceManager.GetObject("QuotationMinButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   The "loading" mark shown while a contract downloads: an open grey ring, drawn here
        ///   because the part ships no image file for it.
        /// </summary>
        internal static System.Drawing.Bitmap loading {
            get {
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(32, 32);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Gray, 4)) {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    g.DrawArc(pen, 4, 4, 24, 24, 0, 270);
                }
                return bitmap;
            }
        }

        /// <summary>
        ///   Placeholder for the mobile app's QR code (the part ships no image file for it):
        ///   a white square with the three corner marks of a QR code.
        /// </summary>
        internal static System.Drawing.Bitmap mobile_app_qrcode {
            get {
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(120, 120);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap)) {
                    g.Clear(System.Drawing.Color.White);
                    foreach (System.Drawing.Point p in new[] { new System.Drawing.Point(8, 8), new System.Drawing.Point(77, 8), new System.Drawing.Point(8, 77) }) {
                        g.FillRectangle(System.Drawing.Brushes.Black, p.X, p.Y, 35, 35);
                        g.FillRectangle(System.Drawing.Brushes.White, p.X + 5, p.Y + 5, 25, 25);
                        g.FillRectangle(System.Drawing.Brushes.Black, p.X + 10, p.Y + 10, 15, 15);
                    }
                }
                return bitmap;
            }
        }
    }
}
