/*
 * Base for image objects: adds a Path string, which the linked variant loads its picture from, and
 * requires each subclass to supply its picture through GetImage.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;

namespace GraphicObjects
{
    [Serializable()]
    public abstract class ImageGraphic : GraphicObject
    {
        #region Конструкторы
        protected ImageGraphic()
        {
            m_Path = null;
        }
        #endregion

        #region Абстрактные методы
        public abstract Image GetImage();
        #endregion

        protected string m_Path;


        public virtual string Path
        {
            get { return m_Path; }
            set { m_Path = value; }
        }
    }
}
