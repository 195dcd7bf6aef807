/*
 * Reads an entity-mapping XML file in one forward pass and registers one EntityMapping per entity
 * element in EntityMappingContainer, keyed by that element's class attribute. Parse drives an
 * XmlReader and keeps the entity currently open as its only state. An entity start tag creates
 * that node, property elements and query-sql text are added to it, and the entity end tag turns it
 * into a mapping. The two helpers copy the current element's attributes into an EntityNode or a
 * new PropertyNode. Element and attribute names are matched lowercased, and malformed XML or
 * boolean text raises an exception out of Parse.
 */
using System;
using System.IO;
using System.Xml;
using Water.Architecture2.Model;
using Water.Resources.Globalize;

namespace Water.Architecture2.EntityXML
{
    /**
     * <?xml version="1.0" encoding="utf-8" ?>
        <water-entity>
           <entity class="" table="" view="">

              <key-property name="ID" column="id" generator-type="Indentity" generator-name="" />
              
              <property name="" column="" type="" insert-ignore="" update-ignore=""/>

              <ref-property name="" column="" ref-entity="" ref-property="" ref-display-property="" ref-mode="InnerJoin,FullJoin,LeftJoin,RightJoin" subquery="true,false" property="" />
           </entity>

           <entity class="" query-only="true" connection-string-name="" default-orderby-express="">
              <query-sql>select ...</query-sql>
           </entity>
        </water-entity>
     * */

    public class EntityXMLParser
    {

        /// <summary>
        /// Loads every entity in the file into EntityMappingContainer as a side effect and returns
        /// nothing, so callers see the result only through that container.
        /// </summary>
        public void Parse(string entityXmlFile)
        {
            // A missing path is reported as a plain Exception built from the resource message,
            // with the file path filled in.
            if (File.Exists(entityXmlFile))
            {
                XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();

                try
                {
                    // Comments, whitespace and processing instructions are skipped, so they never
                    // reach the switch below.
                    xmlReaderSettings.IgnoreComments = true;
                    xmlReaderSettings.IgnoreWhitespace = true;
                    xmlReaderSettings.IgnoreProcessingInstructions = true;

                    using (XmlReader xmlReader = XmlReader.Create(entityXmlFile, xmlReaderSettings))
                    {
                        // The entity element currently open; property and query-sql elements
                        // attach to it until its end tag is read.
                        EntityNode entityNode = null;
                        while (xmlReader.Read())
                        {
                            XmlNodeType xmlNodeType = xmlReader.NodeType;

                            switch (xmlReader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    {
                                        // Lowercasing makes element matching case-insensitive, so
                                        // Entity or KEY-PROPERTY match as well; other elements,
                                        // such as the water-entity root, fall through untouched.
                                        string nodeName = xmlReader.Name.ToLower();
                                        if (nodeName == "entity")
                                        {
                                            // Each entity start tag begins a fresh node, which is
                                            // then filled from the tag's attributes before any
                                            // child element is read.
                                            entityNode = new EntityNode();
                                            CreateEntityNodeHelp(xmlReader, entityNode);//EntityTag属性
                                        }
                                        else if (nodeName == "key-property")
                                        {
                                            // Property elements are appended in document order to
                                            // the most recently opened entity, so they must sit
                                            // inside one.
                                            PropertyNode propertyNode = CreatePropertyNodeHelp(xmlReader, PropertyNodeType.KeyProperty);
                                            entityNode.PropertyNodes.Add(propertyNode);
                                        }
                                        else if (nodeName == "property")
                                        {
                                            PropertyNode propertyNode = CreatePropertyNodeHelp(xmlReader, PropertyNodeType.Property);
                                            entityNode.PropertyNodes.Add(propertyNode);
                                        }
                                        else if (nodeName == "ref-property")
                                        {
                                            PropertyNode propertyNode = CreatePropertyNodeHelp(xmlReader, PropertyNodeType.RefProperty);
                                            entityNode.PropertyNodes.Add(propertyNode);
                                        }
                                        else if (nodeName == "query-sql")
                                        {
                                            // ReadString takes the text content, then each newline
                                            // becomes a space and the ends are trimmed. Carriage
                                            // returns and tabs stay in the SQL.
                                            entityNode.Sql = xmlReader.ReadString().Replace("\n", " ").Trim();
                                        }

                                        break;
                                    }
                                case XmlNodeType.EndElement:
                                    {
                                        if (XmlNodeType.EndElement == xmlNodeType)
                                        {
                                            string nodeName = xmlReader.Name.ToLower();

                                            // Registration happens only on this end tag, so an
                                            // entity must have separate start and end tags; a
                                            // self-closing entity element produces no EndElement
                                            // node and is never registered.
                                            if (nodeName == "entity")
                                            {
                                                if (entityNode != null)
                                                {
                                                    try
                                                    {
                                                        // The mapping is built from the finished node, with
                                                        // all its properties and SQL, and stored under the
                                                        // entity's class name.
                                                        EntityMapping entityMapping = new EntityMapping();                                                        
                                                        entityMapping.init(entityNode);
                                                        EntityMappingContainer.Add(entityNode.EntityClass, entityMapping);
                                                    }
                                                    catch (Exception ex) {
                                                        throw ex;
                                                    }
                                                    // Cleared after registration, so no node outlives
                                                    // its entity element.
                                                    entityNode = null;
                                                }
                                            }
                                        }                                        
                                        break;
                                    }
                            }
                        }
                    }
                }
                catch (XmlException xmlExceptin)
                {
                    throw xmlExceptin;
                }
            }
            else
                throw new Exception(string.Format(ExceptionResource.ExceptionFileNotFound,entityXmlFile));
        }


        /// <summary>
        /// Copies the attributes of an entity element into the node; attributes not listed below
        /// are ignored.
        /// </summary>
        private void CreateEntityNodeHelp(XmlReader xmlReader, EntityNode entityNode)
        {
            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                // Attributes are visited by index, and the reader is left on the last one; the
                // next Read in Parse moves on past the element.
                xmlReader.MoveToAttribute(i);

                // Several spellings map to one field, so if an element carried query-only="true"
                // and then queryonly="false", the later one in document order wins and QueryOnly
                // ends up false.
                switch (xmlReader.Name.ToLower())
                {
                    case "class":
                        {
                            entityNode.EntityClass = xmlReader.Value;
                            break;
                        }
                    case "table":
                        {
                            entityNode.Table = xmlReader.Value;
                            break;
                        }
                    case "view":
                        {
                            entityNode.View = xmlReader.Value;
                            break;
                        }
                    case "query-only":
                    case "queryonly":
                        {
                            // bool.Parse accepts true or false in any letter case with surrounding
                            // spaces, while text such as yes or 1 throws a FormatException that
                            // leaves Parse.
                            entityNode.QueryOnly =bool.Parse(xmlReader.Value);
                            break;
                        }

                    case "connectionstring-name":
                    case "connection-string-name":
                    case "connectionstringname":
                        {
                            entityNode.ConnectionStringName = xmlReader.Value;
                            break;
                        }
                    case "default-orderby-express":
                    case "defaultorderbyexpress":
                        {
                            entityNode.DefaultOrderByExpress = xmlReader.Value;
                            break;
                        }
                    case "cache":
                        {
                            entityNode.Cache = bool.Parse(xmlReader.Value);
                            break;
                        }
                    case "dal-class":
                        {
                            entityNode.DalClass = xmlReader.Value;
                            break;
                        }
                    case "dal-assembly":
                        {
                            entityNode.DalAssembly = xmlReader.Value;
                            break;
                        }
                    case "sub-query":
                    case "subquery":
                        {
                            entityNode.Subquery =bool.Parse(xmlReader.Value);
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Builds a new PropertyNode whose kind comes from the element that Parse matched, then
        /// fills it from that element's attributes.
        /// </summary>
        private PropertyNode CreatePropertyNodeHelp(XmlReader xmlReader, PropertyNodeType propertyNodeType)
        {
            PropertyNode propertyNode = new PropertyNode();
            propertyNode.NodeType = propertyNodeType;

            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                xmlReader.MoveToAttribute(i);
                // Unlike entity attributes, only the hyphenated spellings are recognised here, and
                // unknown names are skipped.
                string xmlattrName = xmlReader.Name.ToLower();
                string xmlattrValue = xmlReader.Value;

                // Boolean attributes use bool.Parse with the same rules as above, and ref-mode
                // text goes through RefModeConvert.ToRefMode, where unrecognised text becomes
                // InnerJoin.
                if (xmlattrName == "name")
                    propertyNode.Name = xmlattrValue;//must be
                else if (xmlattrName == "column")
                    propertyNode.Column = xmlattrValue; //must be                
                else if (xmlattrName=="type")
                    propertyNode.Type = xmlattrValue;
                else if (xmlattrName=="generator-type")
                    propertyNode.GeneratorType = GeneratorTypeConvert.ToGeneratorType(xmlattrValue);
                else if (xmlattrName == "generator-name")
                    propertyNode.GeneratorName = xmlattrValue;
                else if (xmlattrName == "insert-ignore")
                    propertyNode.InsertIgnore = bool.Parse(xmlattrValue);
                else if (xmlattrName == "update-ignore")
                    propertyNode.UpdateIgnore =bool.Parse(xmlattrValue);
                else if (xmlattrName == "ref-entity")
                    propertyNode.RefEntity = xmlattrValue;
                else if (xmlattrName == "ref-property")
                    propertyNode.RefProperty= xmlattrValue;
                else if (xmlattrName == "ref-display-property")
                    propertyNode.RefDisplayProperty = xmlattrValue;
                else if (xmlattrName == "ref-mode")
                    propertyNode.RefMode = RefModeConvert.ToRefMode(xmlattrValue);
                else if (xmlattrName == "property")
                    propertyNode.Property = xmlattrValue;
                else if (xmlattrName == "prompt")
                    propertyNode.Prompt = xmlattrValue;
            }

            return propertyNode;

        }
    }
}
