using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RaldaVia.Common;
using GEst.Expression;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities;

namespace IXRARIX.Server
{
    /// <summary>
    /// Helper для грани между родителем (Entity) и дочерним узлом (Parameter)
    /// </summary>
    internal class XmlNodeInfo<T> where T : class, IXmlError, ICloneable, new()
    {
        /// <summary>
        /// Ссылка на объект Entity. Значение присваивается без ленивости
        /// </summary>
        private readonly T _errorInfo;

        /// <summary>
        /// Кеширит значение аттрибута.
        /// </summary>
        private string _value;

        /// <summary>
        /// Значение может только 1 раз
        /// </summary>
        public string Value
        {
            // Only the first assignment counts; later text nodes of the same element are ignored.
            get { return _value; }
            set
            {
                if (!_isValueSet)
                {
                    _value = value;
                    _isValueSet = true;
                }
            }
        }

        /// <summary>
        /// Получить ошибку валидации
        /// </summary>
        /// <param name="reader"> Cursor-holder (с чтением Value). В том числе       Depth </param>
        /// <param name="path">Order for Parent </param>
        /// <returns></returns>
        public T GetError(XmlReader reader, Stack<XmlNodeInfo<T>> path)
        {
            // If the error is on the element at the top of the stack, the base element becomes its
            // parent; with a single node it is null.
            string elementTag = path.Count > 0 ? path.Peek().Element : null;
            if (elementTag == reader.LocalName)
            {
                if (path.Count > 1)
                {
                    var upOrderBase = path.Skip(1).First();
                    elementTag = upOrderBase.Element;
                }
                else
                {
                    elementTag = null;
                }
            }

            // The same XmlError instance is changed and returned each time, so callers keep a
            // reference to a shared object.
            _errorInfo.Depth = reader.Depth;
            _errorInfo.LocalName = reader.LocalName;

            _errorInfo.Value = this.Value;
            _errorInfo.BaseElement = elementTag;

            return _errorInfo;
        }

        /// <summary>
        /// Локальное имя XML-элемента
        /// </summary>
        public readonly string Element;

        /// <summary>
        /// Признак назначения конечного аттрибута
        /// </summary>
        private bool _isValueSet;

        public XmlNodeInfo(string element, XmlNodeInfo<T> parentNode)
        {
            Element = element;
            // декларируем ссылку на объект векторной модели
            if (parentNode != null)
                _errorInfo = (T)parentNode._errorInfo.Clone() ?? new T();
            else
                _errorInfo = new T();
        }

        public bool ReadNodeToAttributes(XmlReader reader, string element, bool currentNode)
        {
            // Only text nodes carry values; element and end nodes return false and assign nothing.
            if (!reader.IsEmptyElement && reader.NodeType == XmlNodeType.Text)
            {
                _errorInfo.SetAttribute(element, reader.Value);
                if (currentNode)
                {
                    Value = reader.Value;
                }
                return true;
            }
            return false;
        }
    }
}
