namespace Lorvenex.Data.Properties {
    public partial class PhysicalDeviceDictionaryResources {
        
        public static string DeviceScaleParameter_1387 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1387", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1388 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1388", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1389 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1389", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1390 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1390", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1391 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1391", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1392 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1392", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1393 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1393", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1394 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1394", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1395 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1395", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1396 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1396", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1397 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1397", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1398 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1398", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1399 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1399", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_14 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_14", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1400 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1400", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1401 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1401", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1402 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1402", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1403 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1403", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1404 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1404", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1405 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1405", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1406 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1406", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1407 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1407", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1408 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1408", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1409 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1409", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1410 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1410", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1411 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1411", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1412 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1412", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1413 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1413", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1414 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1414", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1415 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1415", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1416 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1416", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1417 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1417", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1418 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1418", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1419 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1419", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1420 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1420", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1421 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1421", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1422 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1422", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1423 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1423", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1424 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1424", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1425 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1425", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1426 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1426", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1427 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1427", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1428 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1428", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1429 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1429", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1430 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1430", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1431 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1431", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1432 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1432", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1433 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1433", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1434 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1434", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1435 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1435", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1436 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1436", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1437 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1437", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1438 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1438", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1439 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1439", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_144 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_144", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1440 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1440", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1441 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1441", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1442 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1442", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1443 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1443", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1444 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1444", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1445 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1445", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1446 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1446", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1447 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1447", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1448 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1448", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1449 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1449", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_145 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_145", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1450 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1450", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1451 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1451", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1452 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1452", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1453 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1453", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1454 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1454", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1455 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1455", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1456 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1456", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1457 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1457", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1458 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1458", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1459 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1459", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_146 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_146", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1460 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1460", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1461 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1461", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1462 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1462", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1463 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1463", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1464 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1464", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1465 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1465", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1466 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1466", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1467 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1467", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1468 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1468", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1469 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1469", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_147 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_147", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1470 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1470", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1471 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1471", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1472 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1472", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1473 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1473", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1474 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1474", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1475 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1475", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1476 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1476", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1477 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1477", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1478 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1478", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1479 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1479", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_148 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_148", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1480 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1480", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1481 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1481", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1482 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1482", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1483 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1483", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1484 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1484", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1485 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1485", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1486 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1486", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1487 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1487", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1488 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1488", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1489 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1489", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_149 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_149", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1490 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1490", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1491 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1491", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1492 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1492", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1493 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1493", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1494 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1494", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1495 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1495", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1496 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1496", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1497 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1497", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1498 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1498", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1499 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1499", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_15 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_15", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_150 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_150", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1500 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1500", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1501 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1501", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1502 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1502", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1503 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1503", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1504 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1504", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1505 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1505", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1506 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1506", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1507 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1507", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1508 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1508", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1509 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1509", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_151 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_151", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1510 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1510", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1511 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1511", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1512 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1512", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1513 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1513", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1514 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1514", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1515 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1515", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1516 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1516", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1517 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1517", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1518 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1518", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1519 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1519", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_152 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_152", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1520 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1520", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1521 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1521", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1522 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1522", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1523 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1523", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1524 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1524", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1525 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1525", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1526 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1526", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1527 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1527", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1528 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1528", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1529 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1529", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_153 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_153", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1530 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1530", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1531 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1531", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1532 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1532", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1533 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1533", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1534 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1534", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1535 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1535", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1536 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1536", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1537 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1537", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1538 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1538", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1539 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1539", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_154 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_154", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1540 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1540", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1541 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1541", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1542 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1542", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1543 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1543", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1544 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1544", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1545 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1545", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1546 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1546", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1547 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1547", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1548 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1548", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1549 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1549", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_155 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_155", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1550 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1550", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1551 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1551", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1552 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1552", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1553 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1553", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1554 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1554", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1555 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1555", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1556 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1556", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1557 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1557", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1558 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1558", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1559 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1559", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_156 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_156", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1560 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1560", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1561 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1561", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1562 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1562", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1563 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1563", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1564 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1564", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1565 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1565", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1566 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1566", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1567 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1567", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1568 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1568", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1569 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1569", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_157 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_157", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1570 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1570", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1571 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1571", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_1572 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1572", resourceCulture);
            }
        }
    }
}
