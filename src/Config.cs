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
			//Reads the file; UTF-8 reads ASCII files as they are and keeps other characters
            StreamReader r = new StreamReader(filepath, Encoding.UTF8);

            Type thisclass = this.GetType();
			XmlSerializer x = new XmlSerializer(thisclass);

			Config temp;
			try
			{
				temp = (Config)(x.Deserialize(r));//Deserializes xml back to  an object instance of the config
			}
			finally
			{
				r.Close();
			}
			SetNewValues(temp);//Copies passed config class values to current class
                        }
		public void ReadTenantXML(string filepath)
		{
			//Reads the file
			StreamReader r = new StreamReader(filepath, Encoding.UTF8);

			Type thisclass = this.GetType();
			XmlSerializer x = new XmlSerializer(thisclass);

			TenantConfig temp;
			try
			{
				temp = (TenantConfig)(x.Deserialize(r));//Deserializes xml back to  an object instance of the config
			}
			finally
			{
				r.Close();
			}
			SetNewValues(temp);//Copies passed config class values to current class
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
