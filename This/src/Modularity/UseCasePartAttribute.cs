namespace This.Modularity {
    
    using System;
    using This.Regions;


    /// <summary>
    /// Marks a class as part of a usecase (or the currently active subset of its parts). When the usecase
    /// is activated, an instance of the attributed type is automatically registered into its UseCaseParts.
    /// When the usecase is deactivated and didn't prevent its usecasepart deactivation, the instance is
    /// destroyed and thus removed from its UseCaseParts. If no <see cref="UseCasePartKey"/> is specified in
    /// the constructor, then the actual type if the instance denotes its default part member.
    /// 
    /// In the context of this application framework, a usecase is considered a complete business case or
    /// non-trivial task that an application has to offer that is integrated into the rest of the overall
    /// application. The usecase can be considered active when the view (or a part of that view) that is
    /// used for this functionality is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class UseCasePartAttribute : Attribute {
        #region Constructors

        /// <summary>
        /// Constructs a new instance of this attribute based on supplied usecase key when the shell
        /// should use a regionviewselector to determine to which region the view should be added.
        /// <para/>
        /// The type of the usecase is not used during initial registration as it might not be available
        /// at that time but rather at the time when the shell is asked to shown it. In the shell, there
        /// is a preceding step which tries to resolve the types based on keys.
        /// <para/>
        /// If no other key is specified in the constructor, then when the usecase is activated, the
        /// attributed type is added as an instance to the list of usecase parts. When the usecase is
        /// deactivated, it is removed again. When the default region viewselector is used,
        /// it determines the region based on a UI tree search (for a region container) looking for an instance of
        /// the default part view class <see cref="UseCaseDefaultPartView"/> (or the custom defined in
        /// <see cref="SCAUseCaseAndPartsModuleTypeBuilderModuleBuilder.UsecasePartDefault"/>), once
        /// found a check is executed which checks if the existing content of that container matches the
        /// usecase part that should be available for the activated usecase:
        /// <list type="number">
        ///     <item>if the container is empty or displays an instance of <see cref="UseCaseDefaultPartView"/>
        ///     the part must be added but in this case in a special way, it is put into a child shell the mechanism
        ///     that exists for that which shows the part instance. If the content of a container is determined by
        ///     a child shell's usecase, then the content is ignored as long as the usecase is active. In that case
        ///     the default content is not pushed into the child shell so it stays empty. This child shell is automatically
        ///     placed in the container, so the result is that the default content is shown
        ///     </item>
        ///     <item>else, if the content kind is one this usecase would create, as indicated by the usecase key specified in
        ///     <see cref="UseCasePartAttribute(object, object)"/> or by any creating usecase key specified in either
        ///     <see cref="UseCaseFactoryModuleConfiguration"/> or <see cref="UseCaseFactoryInstance"/>, then the part must be
        ///     added, but in this case in a special way, it is put into a child shell (so the existing content is not
        ///     affected). This way the existing content of the matching container is unaffected and the changes initiated
        ///     when starting the new usecase are not lost.
        ///     </item>
        ///     <item>else search the children for a container with the same key and if found, add the part instance, after
        ///     first recursively emptying all of its child containers (the containers of the active content)</item>
        /// </list>
        /// In the situation indicated are described, when the usecase is deactivated, the part is removed from the container
        /// again, unless the content was added via a child shell. This is an error situation (as the part was not removed
        /// due to deactivation of the child shell's usecase). It indicates a problem with how containers are structured and
        /// used. If the part would have been removed, the situation would be highly unstable and not solvable with reporting
        /// of fatal errors. (Other situations might produce unwanted results, but not immediately crash the application.)
        /// </summary>
        /// <param name="usecaseKey">should correspond with the key of a usecase that is either added via a
        /// <see cref="UseCaseFactoryModuleAdapter"/> or via a <see cref="UseCaseFactoryInstance"/></param>
        public UseCasePartAttribute(object usecaseKey) {
            // Only the usecase key is set here; UseCasePartKey, RegionKey and ViewType stay null,
            // which the selector logic reads as "use the default part key and the default region
            // view selector".
            UseCaseKey = usecaseKey;
        }

        /// <summary>
        /// Constructs a new instance of this attribute based on supplied usecase key and
        /// usecase part key when the shell should use a regionviewselector to determine to which region the
        /// view should be added.
        /// <para/>
        /// The type of the usecase is not used during initial registration as it might not be available
        /// at that time but rather at the time when the shell is asked to shown it. In the shell, there
        /// is a preceding step which tries to resolve the types based on keys
        /// <para/>
        /// When the usecase is activated, the attributed type is added as an instance to the list of usecase parts.
        /// When the usecase is deactivated, it is removed again. The usecase part key is used by the
        /// default view selector to locate the matching region (which has the same key).
        /// If the usecase part key is not set, then the default part key is used
        /// which is set in this class (<see cref="UseCasePartDefaultKeyDefaultValue"/>).
        /// If a container is found with more than one region, the default region (marked with <see cref="RegionAttribute.IsDefault"/> is used
        /// in order to add the part view to.
        /// <para/>
        /// When the default selector is used
        /// (or a derived class is specified in the adapter module builder instance)
        /// it determines the region based on a UI tree search (for a container) looking for an instance of
        /// the default part view class <see cref="UseCaseDefaultPartView"/> (or the custom defined in
        /// <see cref="SCAUseCaseAndPartsModuleTypeBuilderModuleBuilder.UsecasePartDefault"/>), once
        /// found a check is executed which checks if the existing content of that container matches the
        /// usecase part that should be available for the activated usecase:
        /// <list type="number">
        ///     <item>if the container is empty or displays an instance of <see cref="UseCaseDefaultPartView"/>
        ///     the part must be added but in this case in a special way, it is put into a child shell the mechanism
        ///     that exists for that which shows the part instance. If the content of a container is determined by
        ///     a child shell's usecase, then the content is ignored as long as the usecase is active. In that case
        ///     the default content is not pushed into the child shell so it stays empty. This child shell is automatically
        ///     placed in the container, so the result is that the default content is shown
        ///     </item>
        ///     <item>else, if the content kind is one this usecase would create, as indicated by the usecase key specified in
        ///     <see cref="UseCasePartAttribute(object, object)"/> or by any creating usecase key specified in either
        ///     <see cref="UseCaseFactoryModuleConfiguration"/> or <see cref="UseCaseFactoryInstance"/>, then the part must be
        ///     added, but in this case in a special way, it is put into a child shell (so the existing content is not
        ///     affected). This way the existing content of the matching container is unaffected and the changes initiated
        ///     when starting the new usecase are not lost.
        ///     </item>
        ///     <item>else search the children for a container with the same key and if found, add the part instance, after
        ///     first recursively emptying all of its child containers (the containers of the active content)</item>
        /// </list>
        /// In the situation indicated are described, when the usecase is deactivated, the part is removed from the container
        /// again, unless the content was added via a child shell. This is an error situation (as the part was not removed
        /// due to deactivation of the child shell's usecase). It indicates a problem with how containers are structured and
        /// used. If the part would have been removed, the situation would be highly unstable and not solvable with reporting
        /// of fatal errors. (Other situations might produce unwanted results, but not immediately crash the application.)
        /// </summary>
        /// <param name="usecaseKey">should correspond with the key of a usecase that is either added via a
        /// <see cref="UseCaseFactoryModuleAdapter"/> or via a <see cref="UseCaseFactoryInstance"/></param>
        /// <param name="usecasePartKey">is the key used by the region selector and in the UI structure to identify
        /// this part, can be the same as that of its usecase</param>
        public UseCasePartAttribute(object usecaseKey,
                                    object usecasePartKey)
            : this(usecaseKey) {
            // Chaining to the single-key constructor keeps UseCaseKey assignment in one place;
            // RegionKey and ViewType remain null, so the part is located by its part key rather
            // than by a region key.
            UseCasePartKey = usecasePartKey;
        }


        /// <summary>
        /// Constructs a new instance of this attribute based on supplied usecase key and region usecase key
        /// when the shell should use a custom region view selector to determine to which region the
        /// view should be added.
        /// <para/>
        /// The type of the usecase is not used during initial registration as it might not be available
        /// at that time but rather at the time when the shell is asked to shown it. In the shell, there
        /// is a preceding step which tries to resolve the types based on keys
        /// <para/>
        /// When the usecase is activated, the attributed type is added as an instance to the list of usecase parts.
        /// When the usecase is deactivated, it is removed again. The region key is used by the
        /// custom view selector (derived from <see cref="RegionViewSelector"/>) 
        /// to locate the matching region.
        /// <para/>
        /// determines the region based on a UI tree search (for a container) looking for an instance of
        /// the default part view class <see cref="UseCaseDefaultPartView"/> (or the custom defined in
        /// <see cref="SCAUseCaseAndPartsModuleTypeBuilderModuleBuilder.UsecasePartDefault"/>), once
        /// found a check is executed which checks if the existing content of that container matches the
        /// usecase part that should be available for the activated usecase:
        /// <list type="number">
        ///     <item>if the container is empty or displays an instance of <see cref="UseCaseDefaultPartView"/>
        ///     the part must be added but in this case in a special way, it is put into a child shell the mechanism
        ///     that exists for that which shows the part instance. If the content of a container is determined by
        ///     a child shell's usecase, then the content is ignored as long as the usecase is active. In that case
        ///     the default content is not pushed into the child shell so it stays empty. This child shell is automatically
        ///     placed in the container, so the result is that the default content is shown
        ///     </item>
        ///     <item>else, if the content kind is one this usecase would create, as indicated by the usecase key specified in
        ///     <see cref="UseCasePartAttribute(object, object)"/> or by any creating usecase key specified in either
        ///     <see cref="UseCaseFactoryModuleConfiguration"/> or <see cref="UseCaseFactoryInstance"/>, then the part must be
        ///     added, but in this case in a special way, it is put into a child shell (so the existing content is not
        ///     affected). This way the existing content of the matching container is unaffected and the changes initiated
        ///     when starting the new usecase are not lost.
        ///     </item>
        ///     <item>else search the children for a container with the same key and if found, add the part instance, after
        ///     first recursively emptying all of its child containers (the containers of the active content)</item>
        /// </list>
        /// In the situation indicated are described, when the usecase is deactivated, the part is removed from the container
        /// again, unless the content was added via a child shell. This is an error situation (as the part was not removed
        /// due to deactivation of the child shell's usecase). It indicates a problem with how containers are structured and
        /// used. If the part would have been removed, the situation would be highly unstable and not solvable with reporting
        /// of fatal errors. (Other situations might produce unwanted results, but not immediately crash the application.)
        /// </summary>
        /// <param name="usecaseKey">should correspond with the key of a usecase that is either added via a
        /// <see cref="UseCaseFactoryModuleAdapter"/> or via a <see cref="UseCaseFactoryInstance"/></param>
        /// <param name="regionKey">should correspond with the key of the part, it is the key used
        /// by the region selector and in the UI structure to identify this part</param>
        public UseCasePartAttribute(object usecaseKey,
                                    object regionKey,
                                    Type viewType)
            : this(usecaseKey) {
            // This overload sets the region key but leaves UseCasePartKey null, so the default
            // part key applies to the part itself while the region is matched by RegionKey.
            RegionKey = regionKey;
            // ViewType may be null; when it is null the view is resolved in a later step instead
            // of up front.
            ViewType = viewType;
        }


        /// <summary>
        /// Constructs a new instance of this attribute based on supplied usecase key and
        /// usecase part key to which a region with the corresponding key indication has been added.
        /// <para/>
        /// The type of the usecase is not used during initial registration as it might not be available
        /// at that time but rather at the time when the shell is asked to shown it. In the shell, there
        /// is a preceding step which tries to resolve the types based on keys.
        /// <para/>
        /// When the usecase is activated, the attributed type is added as an instance to the list of usecase parts.
        /// When the usecase is deactivated, it is removed again. The usecase part key is used by the
        /// default view selector to locate the matching region (which has the same key).
        /// If the usecase part key is not set, then the default part key is used
        /// which is set in this class (<see cref="UseCasePartDefaultKeyDefaultValue"/>).
        /// The default region is added to in case there are multiple regions
        /// 
        /// When the default selector is used
        /// (or a derived class is specified in the adapter module builder instance), it determines the
        /// region based on a UI tree search (for a container) looking for an instance of
        /// the default part view class <see cref="UseCaseDefaultPartView"/> (or the custom defined in
        /// <see cref="SCAUseCaseAndPartsModuleTypeBuilderModuleBuilder.UsecasePartDefault"/>), once
        /// found a check is executed which checks if the existing content of that container matches the
        /// usecase part that should be available for the activated usecase:
        /// <list type="number">
        ///     <item>if the container is empty or displays an instance of <see cref="UseCaseDefaultPartView"/>
        ///     the part must be added but in this case in a special way, it is put into a child shell the mechanism
        ///     that exists for that which shows the part instance. If the content of a container is determined by
        ///     a child shell's usecase, then the content is ignored as long as the usecase is active. In that case
        ///     the default content is not pushed into the child shell so it stays empty. This child shell is automatically
        ///     placed in the container, so the result is that the default content is shown
        ///     </item>
        ///     <item>else, if the content kind is one this usecase would create, as indicated by the usecase key specified in
        ///     <see cref="UseCasePartAttribute(object, object)"/> or by any creating usecase key specified in either
        ///     <see cref="UseCaseFactoryModuleConfiguration"/> or <see cref="UseCaseFactoryInstance"/>, then the part must be
        ///     added, but in this case in a special way, it is put into a child shell (so the existing content is not
        ///     affected). This way the existing content of the matching container is unaffected and the changes initiated
        ///     when starting the new usecase are not lost.
        ///     </item>
        ///     <item>else search the children for a container with the same key and if found, add the part instance, after
        ///     first recursively emptying all of its child containers (the containers of the active content)</item>
        /// </list>
        /// In the situation indicated are described, when the usecase is deactivated, the part is removed from the container
        /// again, unless the content was added via a child shell. This is an error situation (as the part was not removed
        /// due to deactivation of the child shell's usecase). It indicates a problem with how containers are structured and
        /// used. If the part would have been removed, the situation would be highly unstable and not solvable with reporting
        /// of fatal errors. (Other situations might produce unwanted results, but not immediately crash the application.)
        /// </summary>
        /// <param name="usecaseKey">should correspond with the key of a usecase that is either added via a
        /// <see cref="UseCaseFactoryModuleAdapter"/> or via a <see cref="UseCaseFactoryInstance"/></param>
        /// <param name="usecasePartKey">is the key used by the region selector and in the UI structure to identify
        /// this part, can be the same as that of its usecase</param>
        public UseCasePartAttribute(object usecaseKey,
                                    object usecasePartKey,
                                    object regionKey,
                                    Type viewType)
            : this(usecaseKey, usecasePartKey) {
            // Every key is given here, so RegionKey is set alongside UseCasePartKey; the property
            // comment asks that the others be null when RegionKey is set, and this overload does
            // not enforce that.
            RegionKey = regionKey;
            // A non-null ViewType lets the view lookup happen early, which also works when the
            // usecase key is a technical key rather than a type.
            ViewType = viewType;
        }


        #endregion


        #region Properties


        /// <summary>
        /// Gets the usecase key specified in the constructor.
        /// </summary>
        public object UseCaseKey { get; private set; }

        /// <summary>
        /// Gets the usecase part key specified in the constructor.
        /// </summary>
        public object UseCasePartKey { get; private set; }

        /// <summary>
        /// Gets the region key that corresponds with the <see cref="UseCasePartKey"/> if specified
        /// else the usecase key.
        /// <para/>
        /// When set, this is the preferred setting of the three. If this is set, all others must
        /// be <see langword="null" />.
        /// </summary>
        public object RegionKey { get; private set; }

        /// <summary>
        /// Gets the type of the view that is the default part view for the usecase that is in turn specified by
        /// <see cref="UseCaseKey"/>.
        /// <para/>
        /// This can be used to cause a view lookup to be resolved at an earlier point in time resulting in increased
        /// performance as otherwise the view resolution is done in a later step.
        /// <para/>
        /// It also works even if the usecase key is set to something odd for a type (this then is considered a technical
        /// key). Specifying a resolver should be used in that case.
        /// </summary>
        public Type ViewType { get; private set; }



        #endregion

        /// <summary>
        /// Determines if the attributed usecasepart is for the specified usecase. If not, the part will not be added
        /// when the usecase is activated. If the attribute is used to determine the parent usecase (activated before)
        /// then if the parent doesn't match, the part is not regarded of the value of this method.
        /// <para/>
        /// By default this method always returns <see langword="true" />, indicating that it returns
        /// for every usecase instance of the usecase this part belongs to.
        /// </summary>
        /// <param name="usecase">parent usecase</param>
        public virtual bool IsFor(UseCase usecase) {
            // The base attribute accepts every usecase instance, including null; subclasses narrow
            // this, as UseCasePartForParentAttribute does by its parent key.
            return true;
        }

        /// <summary>
        /// Gets the region viewselector that is to be used for this usecasepart. If none specified, the value returned
        /// is <see langword="null" /> indicating that the default will be used but only when <see cref="RegionKey"/> is
        /// not specified. The default is used in that case.
        /// </summary>
        public virtual RegionViewSelector GetSelector() {
            // Returning null means no specific selector, so the default selector decides, but only
            // while RegionKey is not specified.
            return null;
        }
    }
}
