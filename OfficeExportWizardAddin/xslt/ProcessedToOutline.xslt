<?xml version="1.0"?>
<!-- The outline, outline.html: every slide's and sheet's title with its text, and every section's text, no images -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:include href="Parts.xslt"/>
	<xsl:variable name="images" select="'none'"/>
	<xsl:variable name="notes" select="false()"/>

	<xsl:template match="/">
		<xsl:call-template name="page">
			<xsl:with-param name="title" select="concat(*/Meta/Title, ': Outline')"/>
			<xsl:with-param name="body">
				<h1><xsl:value-of select="*/Meta/Title"/></h1>
				<xsl:apply-templates select="*/PartList/anyType[@xsi:type = 'Slide' or @xsi:type = 'Section' or @xsi:type = 'Sheet']"/>
			</xsl:with-param>
		</xsl:call-template>
	</xsl:template>
</xsl:stylesheet>
