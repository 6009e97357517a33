using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using GEst.Expression;
using IXRARIX.Entities.Common_Classes;
using RaldaVia.Common.Logging;
using GEst.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// Процессор для получения из загруженного ХМЛ файла множества списков объектов классов Entity и ошибок валидации.
    /// По сути, реализация паттерна Эдаптера для объекта базового класса XmlReader
    /// </summary>
    internal class XmlCustomValidatingReader<T> : IDisposable where T : class, IXmlError, ICloneable, new()
    {
        /// <summary>
        /// Конструктор-заглушка
        /// </summary>
        public XmlCustomValidatingReader()
        {
        }

        /// <summary>
        /// Поток, в который загружен ХМЛ документ
        /// </summary>
        private Stream _readerStream;

        /// <summary>
        /// Внутренний экземпляр XmlReader, обеспечивающий прямое чтение ХМЛ
        /// </summary>
        private XmlReader _localReader;

        #region Ссылки на аттрибуты, добавляемые в результирующие объекты Entity
        /// <summary>
        /// Element names whose text is also copied into every open ancestor node.
        /// </summary>
        private HashSet<string> _globalAttributes;
        #endregion

        /// <summary>
        /// Конструктор по потоку, XSD-схеме и словарю аттрибутов
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="xsd"></param>
        /// <param name="globalAttributes"></param>
        public XmlCustomValidatingReader(Stream stream, string xsd, HashSet<string> globalAttributes)
        {
            _globalAttributes = globalAttributes;
            var settings = ConfigureSettings(xsd);
            // Errors are gathered into ValidationErrors instead of thrown, so one pass collects
            // all of them.
            settings.ValidationEventHandler += (r, e) => ValidationCallBack(this, e);
            _localReader = XmlReader.Create(stream, settings);
            _readerStream = stream;
        }

        /// <summary>
        /// Конструирует работающий ХМЛ-ридер на основании пути к XSD-схеме и заранее подготовленному списку аттрибутов аттрибутов объекта Entity
        /// </summary>
        /// <param name="filePath">Свойство для обработки</param>
        /// <param name="xsd"></param>
        /// <param name="globalAttributes"> SIA_OMS_XML_ATTRIBUTE_GLOBAL массив </param>
        public XmlCustomValidatingReader(string filePath, string xsd, HashSet<string> globalAttributes)
            : this(new FileStream(filePath, FileMode.Open, FileAccess.Read), xsd, globalAttributes)
        {
        }

        /// <summary>
        /// Коллекция, содержащая список ошибок загруженного XML файла
        /// </summary>
        public List<T> ValidationErrors = new List<T>();

        /// <summary>
        /// Стек путей ХМЛ узлов соответствующих тэгов.
        /// </summary>
        private Stack<XmlNodeInfo<T>> _nodesStack = new Stack<XmlNodeInfo<T>>();

        /// <summary>
        /// Обертка к полю Depth ридера, плюс отслеживание внутрених переработок стека обработки объекта ридера.
        /// </summary>
        public bool Read()
        {
            // Needs a seekable stream; an empty stream stops before the reader reports its own
            // error.
            if (_readerStream.Length < 1) { throw new Exception("Отсутствует корневой элемент XML"); }

            // 0.1 Организация текущего стека
            var CurTopDepth = _localReader.Depth;
            var curName = _localReader.LocalName;
            var curNodeType = _localReader.NodeType;
            if (_localReader.Read())
            {
                // A node pushes only when the previous node was an element and the depth grew, so
                // empty elements never push.
                if (CurTopDepth < _localReader.Depth && curNodeType == XmlNodeType.Element)
                {
                    // Вложение нового контейнера
                    var parentNode = _nodesStack.Count > 0 ? _nodesStack.Peek() : null;
                    _nodesStack.Push(new XmlNodeInfo<T>(curName, parentNode));
                }

                // 0.2 Работа со структурой запроса для запоминания мапировок
                if (_nodesStack.Count > 0)
                {
                    var topNode = _nodesStack.Peek();
                    // The error maps the element's name to the keys its text fills (IXmlError.SetAttribute).
                    string stepMap = topNode.Element;

                    // Текущий Node - Чтение аттрибутов
                    if (topNode.ReadNodeToAttributes(_localReader, stepMap, true))
                    {
                        if (_nodesStack.Count > 1)
                        {
                            var upperNode = _nodesStack.Skip(1).First();
                            // Родительский Node - Рассширение аттрибутов
                            upperNode.ReadNodeToAttributes(_localReader, stepMap, false);
                        }
                    }

                    // Глобальные аттрибуты - Рассширение аттрибутов
                    if (_globalAttributes.Contains(topNode.Element))
                    {
                        foreach (var node in _nodesStack)
                        {
                            node.ReadNodeToAttributes(_localReader, stepMap, false);
                        }
                    }
                }

                // Pops only when depth fell and the reader is on an end tag, mirroring the push.
                if (CurTopDepth > _localReader.Depth && _localReader.NodeType == XmlNodeType.EndElement)
                {
                    // Закрытие очередного контейнера
                    if (_nodesStack.Count > 0)
                        _nodesStack.Pop();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Чтение/формирование описания схемы XSD-файла по пути к XSD
        /// </summary>
        /// <param name="xsd"> Путь к Xsd схеме </param>
        /// <returns></returns>
        public XmlSchema ReadSchema(string xsd)
        {
            using (var xsdReader = new XmlTextReader(xsd))
                return XmlSchema.Read(xsdReader, SchemaValidationFallBack);
        }

        /// <summary>
        /// Конфигурирование обработчики при встречи с первым несоответствием или отклонением входящего документа с правилами XSD схемы 
        /// </summary>
        /// <param name="xsd">Путь к Xsd схеме </param>
        /// <returns></returns>
        private XmlReaderSettings ConfigureSettings(string xsd)
        {
            // 1. Чтение и подключение схем
            var schema = ReadSchema(xsd);
            var schemaSet = new XmlSchemaSet();
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);

            var settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = schemaSet;

            return settings;
        }

        /// <summary>
        /// Обработка коллбека на нарушение правил валидации - противоречащие схеме XSD содержательные куски документа
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">  XmlSchemaValidationException  </param>
        private void ValidationCallBack(object sender, ValidationEventArgs e)
        {
            // Warnings are ignored; only errors are recorded.
            if (e.Severity != XmlSeverityType.Error) return;

            // 0. Основа значений - ссылка на установление
            T err;
            if (_nodesStack.Count > 0)
            {
                // Errors keep the context of the innermost open element, including attributes
                // already gathered.
                err = _nodesStack.Peek().GetError(_localReader, _nodesStack);
            }
            else
            {
                err = new T();
            }

            // 1. Сбор кода ошибки и описания из аннотации схемы
            string errorCode = null;
            string comments = null;
            var schemaInfo = _localReader.SchemaInfo;
            var schemaType = schemaInfo.SchemaType;
            // The schema type annotation supplies the error code in appinfo and the text in
            // documentation.
            if (schemaType != null && schemaType.Annotation != null && schemaType.Annotation.Items.Count > 0)
            {
                foreach (var annotationItem in schemaType.Annotation.Items)
                {
                    // Данные по XMLEXEPTION-типу
                    XmlSchemaAppInfo appInfo = annotationItem as XmlSchemaAppInfo;
                    if (appInfo != null)
                    {
                        if (appInfo.Markup.Length != 0 && !String.IsNullOrEmpty(appInfo.Markup[0].InnerText))
                        {
                            // Only the first appinfo element is used; a later one with a code
                            // overrides the earlier.
                            errorCode = appInfo.Markup[0].InnerText;
                        }
                        continue;
                    }

                    // Данные по XMLEXEPTION-описанию
                    XmlSchemaDocumentation doc = annotationItem as XmlSchemaDocumentation;
                    if (doc != null)
                    {
                        if (doc.Markup.Length != 0)
                        {
                            foreach (var markup in doc.Markup)
                            {
                                if (!String.IsNullOrEmpty(markup.InnerText))
                                {
                                    comments = DataLoadUtils.StringConcat(comments, markup.InnerText);
                                }
                            }
                        }
                        continue;
                    }
                }
            }

            err.Code = errorCode;
            // Without documentation the parser message is kept.
            err.Message = comments ?? e.Message;

            ValidationErrors.Add(err);
        }

        /// <summary>
        /// Обработка коллбека об обнаружении некорректностей при чтении XSD загруженной схемы
        /// </summary>
        private void SchemaValidationFallBack(object sender, ValidationEventArgs e)
        {
            T err;
            if (_nodesStack.Count > 0)
            {
                err = _nodesStack.Peek().GetError(_localReader, _nodesStack);
            }
            else
            {
                err = new T();
            }
            // Schema reading problems are stored as ordinary errors with a fixed code, so a broken
            // XSD shows up as a failed validation.
            err.Code = "XSD_VALIDATION_ERROR";
            err.Message = e.Message;
            ValidationErrors.Add(err);
            // Sava xml exeption info to log
            TraceWrapper.WriteLine(e.Exception.ToString(), "Ошибка чтения XSD", RaldaVia.Common.Logging.LogLevel.Error);
        }

        /// <summary>
        /// Очистка ссылок на системные ресурсы
        /// </summary>
        public void Dispose()
        {
            // The stream is closed before the reader; both are set to null so a second Dispose
            // does nothing.
            if (_readerStream != null)
            {
                _readerStream.Close();
                _readerStream.Dispose();
                _readerStream = null;
            }
            if (_localReader != null)
            {
                _localReader.Close();
                _localReader.Dispose();
                _localReader = null;
            }
        }

        /// <summary>
        /// Запуск цикла чтения, начиная с позиции курсора Per-node cursor. Тем самым выставляется признак ValidationErrors.Count > 0.
        /// </summary>
        public bool ValidateXml()
        {
            // Reading to the end is what fires the callbacks; true means errors were found.
            while (Read()) { }
            return ValidationErrors.Count > 0;
        }
    }
}
