<?xml version="1.0"?>
<!-- The handout, handout.html: every slide, section and sheet with all its parts, notes included -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:include href="Parts.xslt"/>
	<xsl:variable name="images" select="'img'"/>
	<xsl:variable name="notes" select="true()"/>

	<xsl:template match="/">
		<xsl:call-template name="page">
			<xsl:with-param name="title" select="concat(*/Meta/Title, ': Handout')"/>
			<xsl:with-param name="body">
				<h1><xsl:value-of select="*/Meta/Title"/></h1>
				<xsl:apply-templates select="*/PartList/anyType[@xsi:type = 'Slide' or @xsi:type = 'Section' or @xsi:type = 'Sheet']"/>
			</xsl:with-param>
		</xsl:call-template>
	</xsl:template>
</xsl:stylesheet>
