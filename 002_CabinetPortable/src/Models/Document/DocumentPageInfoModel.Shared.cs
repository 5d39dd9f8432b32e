/*
 * Links one page of a document to its annotation XML, held as text.
 */
namespace Cabinet.Portable.Models.Document {
    public class DocumentPageInfoModel {
        public int ID {get;set;}
        public int CabinetID {get;set;}
        public int DocumentID {get;set;}
        public int PageNumber {get;set;}
        public string AnnotaionXML {get;set;}

    }
}
