/*
 * A serializable, named image category with an integer id and a validated name.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
    [Serializable]
    public class ImageTypeInfo
    {
        private int imageTypeId;
        private string name;

        public ImageTypeInfo() { }

        public ImageTypeInfo(int imageTypeId, string name)
        {
            this.imageTypeId = imageTypeId;
            this.name = name;
        }

        public int ImageTypeId
        {
            get { return imageTypeId; }
            set { imageTypeId = value; }
        }

        /// <summary>
        /// Name is required. NotNull plus a length of 1 to 50 apply, so null, an empty string or 51
        /// characters all fail validation.
        /// </summary>
        [NotNullValidator]
        [StringLengthValidator(1, 50, MessageTemplateResourceName = "IDS_Validation_ImageType_Name_StringLength", MessageTemplateResourceType = typeof(Resources))]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
