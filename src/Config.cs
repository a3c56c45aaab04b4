using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace RENBEMEX.Common
{
    [Serializable]
    public class Config
    {
        public Config()
		{
		}

		public void ReadXML(string filepath)
		{
			//Reads the file
            StreamReader r = new StreamReader(filepath, Encoding.ASCII);

            Type thisclass = this.GetType();
			XmlSerializer x = new XmlSerializer(thisclass);

			Config temp = (Config)(x.Deserialize(r));//Deserializes xml back to  an object instance of the config
			r.Close();
			SetNewValues(temp);//Copies passed config class values to current class
                        }
		public void ReadTenantXML(string filepath)
		{
			//Reads the file
			StreamReader r = new StreamReader(filepath, Encoding.ASCII);

			Type thisclass = this.GetType();
			XmlSerializer x = new XmlSerializer(thisclass);

			TenantConfig temp = (TenantConfig)(x.Deserialize(r));//Deserializes xml back to  an object instance of the config
			r.Close();
		}

		public void WriteXML(string filepath)
		{
			//Writes the current class instance to the file
			StreamWriter w = new StreamWriter(filepath, false, Encoding.ASCII);

			Type thisclass = this.GetType();
			XmlSerializer x = new XmlSerializer(thisclass);

			x.Serialize(w, this);

			w.Close();
		}

		protected virtual void SetNewValues(Config tempConfig)
		{
		}
	}
}
