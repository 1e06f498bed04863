/*
 * Configuration objects for communication channels. The abstract CommunicationProperty holds the
 * channel type, a name and a volatility flag, and requires subclasses to clone themselves and
 * reset to defaults. HttpProperty adds a URL and a request method. CommSimpleFactory.CreateComm
 * picks the channel class from CommType, and HttpRequest casts its PortInfo to HttpProperty in
 * Initialization. The classes are marked Serializable.
 */
namespace JALRERIX.CF
{
    using System;
    using System.IO.Ports;
    using System.Xml.Serialization;

    /// <summary>
    /// 基类属性
    /// </summary>
    [Serializable()]
    public abstract class CommunicationProperty : ICloneable
    {
        #region Fields

        private CommType _CommType;
        private string _CommName;
        private bool _CommParaVolatility;

        #endregion Fields

        #region Public Properties

        public CommType CommType
        {
            get { return _CommType; }

            set { _CommType = value; }
        }

        public string CommName
        {
            get { return _CommName; }

            set { _CommName = value; }
        }

        public bool CommParaVolatility
        {
            get { return _CommParaVolatility; }

            set { _CommParaVolatility = value; }
        }

        #endregion Public Properties

        #region Public Methods

        public abstract object Clone();

        /// <summary>
        /// 恢复到默认配置
        /// </summary>
        public abstract void Reset();

        #endregion Public Methods
    }

    /// <summary>
    /// http属性
    /// </summary>
    [Serializable()]
    public class HttpProperty : CommunicationProperty
    {
        #region Fields

        private string _URL = "http://localhost/";
        private RequestMethod _RequestMethod = RequestMethod.POST;

        #endregion Fields

        #region Public Constructors

        /// <summary>
        /// Fixes CommType to Http so the factory builds an HttpRequest for this configuration.
        /// </summary>
        public HttpProperty()
        {
            base.CommType = CommType.Http;
        }

        #endregion Public Constructors

        #region Public Properties

        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }

        public RequestMethod requestMethod
        {
            get { return _RequestMethod; }
            set { _RequestMethod = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Copies only URL and the request method. The clone gets CommType from its constructor,
        /// while CommName and CommParaVolatility stay at their defaults.
        /// </summary>
        public override object Clone()
        {
            HttpProperty property = new HttpProperty();
            property.URL = URL;
            property.requestMethod = requestMethod;
            return property;
        }

        /// <summary>
        /// Restores the same values as the field initializers, leaving CommName and
        /// CommParaVolatility unchanged.
        /// </summary>
        public override void Reset()
        {
            URL = "http://localhost/";
            requestMethod = RequestMethod.POST;
        }

        #endregion Public Methods
    }
}
