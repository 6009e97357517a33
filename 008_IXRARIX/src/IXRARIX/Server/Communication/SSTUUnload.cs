using System.Collections.Generic;

namespace IXRARIX.Communication
{
    /// <summary>
    /// Обращение гражданина для выгрузки в ССТУ (UnloadSSTUCRCProcess): one JSON file per control registration card.
    /// </summary>
    public class SSTUUnload
    {
        public string SnilsOperator { get; set; }
        public bool MotelFlag { get; set; }
        public string Source { get; set; }
        public string TypeCode { get; set; }
        public string BirthDate { get; set; }
        public string Gender { get; set; }
        public string Eview { get; set; }
        public string Email { get; set; }
        public List<Question> Questions { get; set; }
    }

    /// <summary>Вопрос обращения.</summary>
    public class Question
    {
        public string TypeCode { get; set; }
        public string TypeForm { get; set; }
        public string PayDate { get; set; }
        public string ServDate { get; set; }
        public string PlanDate { get; set; }
        public Attach Attach { get; set; }
    }

    /// <summary>Вложение вопроса: имя файла и его содержимое в base64.</summary>
    public class Attach
    {
        public string FileName { get; set; }
        public string RegCode { get; set; }
    }
}
