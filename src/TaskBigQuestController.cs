using System.Linq;
using System.Text;

/// <summary>
/// Maps a quest number to its localized quest-step title.
/// </summary>
public class TaskBigQuestController
{
    // основной метод получения данных о квесте
    public string GetBigQuestData(short questNum)
    {
        switch (questNum)
        {
            case 0: // добраться до фермы
                // GetString takes English first and Russian second, in that order in every case.
                return RenlatiaLife.GetString("Go to the farm", "Добраться до фермы");
            case 1: // отнести рыбу магу
                return RenlatiaLife.GetString("Bring a fish to the wizard", "Принести рыбу магу");
            case 2: // поговорить с мэром
                return RenlatiaLife.GetString("Talk to the mayor", "Поговорить с мэром");
            case 3: // вернуть ферму
                return RenlatiaLife.GetString("Get the farm back", "Вернуть ферму");
            case 4:
                return RenlatiaLife.GetString("Find Jack", "Найти Ивана");
            case 5: // принести документы с фермы
                return RenlatiaLife.GetString("Bring documents from the farm", "Принести документы с фермы");
            case 6: // зайти в банк
                return RenlatiaLife.GetString("Make a request to the bank", "Обратиться в банк");
            case 7:
                return RenlatiaLife.GetString("Save Jack", "Освободить Ивана");
            case 8: // добиться доступа в батальон
                return RenlatiaLife.GetString("Get access to the Battalion", "Получить доступ в Батальон");
            case 9:
                return RenlatiaLife.GetString("Give access to escape to Jack", "Дать доступ к побегу Ивану");
            case 10: // поговорить с Катей
                return RenlatiaLife.GetString("Talk to Kathy", "Поговорить с Катей");
            case 11: // переубедить солдат вызвать бунт
                return RenlatiaLife.GetString("Persuade the military to revolt", "Подговорить военных на бунт");
            case 12: // сообщить мэру о бунте
                return RenlatiaLife.GetString("Report mayor of revolt", "Сообщить мэру о бунте");
            case 13: // выбраться на свободу
                return RenlatiaLife.GetString("Getting to freedom", "Выбраться на свободу");
            case 14: // вернуть шлем мэру
                return RenlatiaLife.GetString("Bring the helmet to the mayor", "Вернуть шлем мэру");
            case 15: // в батальоне разузнать о шлеме
                return RenlatiaLife.GetString("In the battalion inquire about the helmet", "В батальоне разузнать о шлеме");
            case 16: // добиться доступа в правительство
                return RenlatiaLife.GetString("Get access to the government", "Получить доступ в правительство");
            case 17: // наладить поставку муки на рынок
                return RenlatiaLife.GetString("To arrange the delivery of flour to the market", "Наладить поставку муки на рынок");
            case 18: // найти лодочника
                return RenlatiaLife.GetString("Find a boatman for Mizeron", "Найти лодочника для Мизерона");
            case 19: // доложить офицеру, что получен допуск
                return RenlatiaLife.GetString("Report to the officer that access is received", "Доложить офицеру, что доступ получен");
            case 23: // поговорить с мэром о странностях в городе
                return RenlatiaLife.GetString("Discuss with the mayor of strangeness in the city", "Обсудить с мэром странности в городе");
            // 199 is a separate step kept apart from the main story sequence.
            case 199:
                return RenlatiaLife.GetString("Get profit in the bank", "Получить прибыль в банке");
            default:
                return "-";
        }
    }

}
