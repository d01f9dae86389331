namespace Lorvenex.Data.Properties
{
    public partial class PhysicalDeviceDictionaryResources
    {

        public static string DeviceScaleParameter_2543 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2543", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2544 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2544", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2545 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2545", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2546 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2546", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2547 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2547", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2548 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2548", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2549 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2549", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2550 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2550", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2551 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2551", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_26 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_26", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2552 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2552", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2553 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2553", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2554 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2554", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2555 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2555", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2556 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2556", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2557 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2557", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2558 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2558", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2559 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2559", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2560 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2560", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2561 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2561", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2562 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2562", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2563 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2563", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2564 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2564", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2565 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2565", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2566 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2566", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2567 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2567", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2568 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2568", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2569 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2569", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_27 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_27", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2570 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2570", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2571 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2571", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2572 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2572", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2573 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2573", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2574 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2574", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2575 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2575", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2576 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2576", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2577 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2577", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2578 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2578", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2579 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2579", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2580 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2580", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2581 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2581", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2582 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2582", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2583 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2583", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2584 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2584", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2585 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2585", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2586 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2586", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2587 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2587", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2588 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2588", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2589 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2589", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2590 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2590", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2591 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2591", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2592 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2592", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2593 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2593", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2594 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2594", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2595 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2595", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2596 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2596", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2597 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2597", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2598 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2598", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2599 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2599", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2600 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2600", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2601 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2601", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2602 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2602", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2603 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2603", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2604 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2604", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2605 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2605", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2606 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2606", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2607 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2607", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2608 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2608", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2609 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2609", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2610 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2610", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2611 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2611", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2612 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2612", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2613 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2613", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2614 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2614", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2615 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2615", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2616 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2616", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2617 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2617", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2618 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2618", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2619 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2619", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2620 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2620", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2621 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2621", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2622 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2622", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2623 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2623", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2624 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2624", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2625 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2625", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2626 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2626", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2627 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2627", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2628 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2628", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2629 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2629", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2630 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2630", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2631 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2631", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2632 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2632", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2633 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2633", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2634 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2634", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2635 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2635", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2636 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2636", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2637 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2637", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2638 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2638", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2639 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2639", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2640 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2640", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2641 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2641", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2642 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2642", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2643 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2643", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2644 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2644", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2645 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2645", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2646 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2646", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2647 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2647", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2648 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2648", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2649 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2649", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2650 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2650", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2651 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2651", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2652 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2652", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2653 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2653", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2654 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2654", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2655 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2655", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2656 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2656", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2657 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2657", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2658 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2658", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2659 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2659", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2660 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2660", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2661 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2661", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2662 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2662", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2663 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2663", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2664 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2664", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2665 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2665", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2666 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2666", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2667 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2667", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2668 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2668", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2669 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2669", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2670 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2670", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2671 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2671", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2672 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2672", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2673 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2673", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2674 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2674", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2675 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2675", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2676 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2676", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2677 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2677", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2678 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2678", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2679 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2679", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2680 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2680", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2681 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2681", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2682 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2682", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2683 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2683", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2684 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2684", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2685 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2685", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2686 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2686", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2687 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2687", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2688 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2688", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2689 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2689", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2690 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2690", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2691 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2691", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2692 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2692", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2693 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2693", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2694 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2694", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2695 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2695", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2696 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2696", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2697 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2697", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2698 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2698", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2699 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2699", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2700 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2700", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2701 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2701", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2702 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2702", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2703 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2703", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2704 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2704", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2705 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2705", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2706 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2706", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2707 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2707", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2708 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2708", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2709 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2709", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2710 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2710", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2711 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2711", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2712 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2712", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2713 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2713", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2714 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2714", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2715 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2715", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2716 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2716", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2717 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2717", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2718 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2718", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2719 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2719", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2720 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2720", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2721 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2721", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2722 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2722", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2723 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2723", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2724 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2724", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2725 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2725", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2726 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2726", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2727 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2727", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2728 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2728", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2729 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2729", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2730 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2730", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2731 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2731", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2732 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2732", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2733 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2733", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2734 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2734", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2735 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2735", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2736 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2736", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2737 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2737", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2738 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2738", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2739 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2739", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2740 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2740", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2741 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2741", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2742 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2742", resourceCulture);
            }
        }
    }
}
